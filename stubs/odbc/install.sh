#!/usr/bin/env bash
# Installs the stand-in for the Microsoft Access ODBC driver: unixODBC + Debian's SQLite ODBC
# driver, with the shim in shim.c in front, registered with unixODBC under the name
# "Microsoft Access Driver (*.mdb, *.accdb)". Run as root. Idempotent: a second run only checks.
set -euo pipefail

here="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
name='Microsoft Access Driver (*.mdb, *.accdb)'
out="$here/bin"                      # bin/ is in .gitignore
lib="$out/libaccessodbcshim.so"

# 1. Packages.
missing=()
for p in unixodbc unixodbc-dev libsqliteodbc; do
    dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q 'install ok installed' || missing+=("$p")
done
command -v gcc >/dev/null 2>&1 || missing+=(gcc)
if ((${#missing[@]})); then
    echo "install.sh: installing ${missing[*]}"
    export DEBIAN_FRONTEND=noninteractive
    apt-get update -qq
    apt-get install -y -qq --no-install-recommends "${missing[@]}" >/dev/null
fi

# 2. Build the shim (only when shim.c or this script is newer than the library).
drvdir="/usr/lib/$(gcc -print-multiarch)/odbc"
[[ -f "$drvdir/libsqlite3odbc.so" ]] || { echo "install.sh: $drvdir/libsqlite3odbc.so not found" >&2; exit 1; }
if [[ ! -f "$lib" || "$here/shim.c" -nt "$lib" || "$here/install.sh" -nt "$lib" ]]; then
    mkdir -p "$out"
    gcc -shared -fPIC -O2 -Wall -o "$lib.$$" "$here/shim.c" \
        -DSQLITE_ODBC="\"$drvdir/libsqlite3odbc.so\"" \
        -Wl,--no-as-needed -L"$drvdir" -l:libsqlite3odbc.so -Wl,-rpath,"$drvdir"
    mv -f "$lib.$$" "$lib"
    echo "install.sh: built $lib"
fi

# 3. Register the driver (only when the registration differs).
current="$(odbcinst -q -d -n "$name" 2>/dev/null || true)"
if ! grep -qxF "Driver=$lib" <<<"$current"; then
    tmp="$(mktemp)"
    trap 'rm -f "$tmp"' EXIT
    printf '[%s]\nDescription=Stand-in for the Microsoft Access ODBC driver (SQLite)\nDriver=%s\n' \
        "$name" "$lib" >"$tmp"
    odbcinst -u -d -n "$name" >/dev/null 2>&1 || true
    odbcinst -i -d -r <"$tmp" >/dev/null
    echo "install.sh: registered driver '$name' -> $lib"
fi
