' Stand-in for Microsoft Access (COM automation), which cannot be had on Linux: the application's data
' side (CurrentProject, CurrentData.AllTables/AllQueries, CurrentDb(), GetOption) and the catalog that
' reads the stand-in database's own schema (tables, views, columns, foreign keys) for them and for the
' DAO objects of Dao.vb. AccessOperate reaches these late-bound, by member name, so every name below is
' spelled as Access spells it.
Imports System.Collections.Generic
Imports System.Data
Imports System.Text.RegularExpressions
Imports Microsoft.Data.Sqlite

Namespace Access

    Partial Public Class Application

        ''' <summary>CurrentProject: AllForms, AllReports, AllMacros (those are in Forms.vb).</summary>
        Public ReadOnly Property CurrentProject As CurrentProject
            Get
                Return New CurrentProject(Me)
            End Get
        End Property

        ''' <summary>CurrentData: AllTables, AllQueries of the open database.</summary>
        Public ReadOnly Property CurrentData As CurrentData
            Get
                Return New CurrentData(Current)
            End Get
        End Property

        ''' <summary>CurrentDb(): a new DAO Database over the open database.</summary>
        Public Function CurrentDb() As Database
            Return New Database(Current)
        End Function

        ''' <summary>GetOption(name): the value of the Option row (ObjectName '') whose Property is the name; none raises.</summary>
        Public Function GetOption(optionName As String) As Object
            Dim row = Store.Find(Current.Rows("Option", ""), optionName)
            If row Is Nothing Then Throw New ArgumentException("选项名 '" & optionName & "' 无效。")
            Return row.Value
        End Function
    End Class

    Partial Public Class CurrentProject
        Friend ReadOnly App As Application

        Friend Sub New(app As Application)
            Me.App = app
        End Sub
    End Class

    ''' <summary>CurrentData: AllTables (the user tables: not MSys*, not views) and AllQueries (views, then the Query rows' objects).</summary>
    Public Class CurrentData
        Private ReadOnly db As Store

        Friend Sub New(db As Store)
            Me.db = db
        End Sub

        Public ReadOnly Property AllTables As AllObjects
            Get
                Return New AllObjects(Catalog.Tables(db).FindAll(Function(n) Not Catalog.IsSystem(n)))
            End Get
        End Property

        Public ReadOnly Property AllQueries As AllObjects
            Get
                Return New AllObjects(Catalog.QueryNames(db))
            End Get
        End Property
    End Class

    ''' <summary>One column as PRAGMA table_info gives it.</summary>
    Friend Class ColumnInfo
        Public Name As String
        Public Declared As String
        Public NotNull As Boolean
        Public DefaultText As String   ' Nothing when the column has no DEFAULT
        Public PrimaryKey As Integer   ' 0, or the column's place in the primary key (1-based)
    End Class

    ''' <summary>One foreign key: the table holding it, the referenced table, the column pairs and the cascades.</summary>
    Friend Class ForeignKeyInfo
        Public ForeignTable As String
        Public Table As String
        Public ReadOnly Columns As New List(Of String)          ' referenced columns
        Public ReadOnly ForeignColumns As New List(Of String)   ' columns of the foreign table
        Public UpdateCascade As Boolean
        Public DeleteCascade As Boolean
    End Class

    ''' <summary>The schema of the stand-in database file, read afresh on every call.</summary>
    Friend NotInheritable Class Catalog

        Private Shared ReadOnly ViewSql As New Regex(
            "^\s*CREATE\s+(?:TEMP\w*\s+)?VIEW\s+(?:IF\s+NOT\s+EXISTS\s+)?(?:\[[^\]]*\]|""[^""]*""|`[^`]*`|[^\s(]+)\s*(?:\([^)]*\))?\s*AS\s(.*)$",
            RegexOptions.IgnoreCase Or RegexOptions.Singleline)

        ''' <summary>Every table of the file (system tables too, SQLite's own not), in the order they were made.</summary>
        Public Shared Function Tables(db As Store) As List(Of String)
            Return Names(db, "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite!_%' ESCAPE '!' ORDER BY rowid")
        End Function

        Public Shared Function Views(db As Store) As List(Of String)
            Return Names(db, "SELECT name FROM sqlite_master WHERE type = 'view' ORDER BY rowid")
        End Function

        ''' <summary>Tables whose name starts with MSys are system tables.</summary>
        Public Shared Function IsSystem(name As String) As Boolean
            Return name.StartsWith("MSys", StringComparison.OrdinalIgnoreCase)
        End Function

        ''' <summary>The saved queries: the views, then the objects of the Query rows that are not views.</summary>
        Public Shared Function QueryNames(db As Store) As List(Of String)
            Dim names = Views(db)
            For Each n In db.ObjectNames("Query")
                If Not names.Exists(Function(v) Store.Same(v, n)) Then names.Add(n)
            Next
            Return names
        End Function

        ''' <summary>The name as the file spells it, or Nothing when the list lacks it.</summary>
        Public Shared Function Spelled(names As List(Of String), name As String) As String
            Return names.Find(Function(n) Store.Same(n, name))
        End Function

        ''' <summary>The SELECT text of a view (what follows AS in its CREATE VIEW), or Nothing for no such view.</summary>
        Public Shared Function ViewText(db As Store, name As String) As String
            For Each r In Query(db, "SELECT name, sql FROM sqlite_master WHERE type = 'view'")
                If Store.Same(CStr(r(0)), name) Then Return ViewSql.Match(Convert.ToString(r(1))).Groups(1).Value.Trim()
            Next
            Return Nothing
        End Function

        ''' <summary>The columns of a table or view, in order.</summary>
        Public Shared Function Columns(db As Store, table As String) As List(Of ColumnInfo)
            Dim list As New List(Of ColumnInfo)
            For Each r In Query(db, "SELECT name, type, ""notnull"", dflt_value, pk FROM pragma_table_info($a0) ORDER BY cid", table)
                list.Add(New ColumnInfo With {
                    .Name = CStr(r(0)), .Declared = Convert.ToString(r(1)), .NotNull = Convert.ToInt64(r(2)) <> 0,
                    .DefaultText = If(TypeOf r(3) Is DBNull, Nothing, Convert.ToString(r(3))), .PrimaryKey = CInt(Convert.ToInt64(r(4)))})
            Next
            Return list
        End Function

        ''' <summary>The foreign keys a table holds, in the order they are declared.</summary>
        Public Shared Function ForeignKeys(db As Store, table As String) As List(Of ForeignKeyInfo)
            Dim byId As New SortedDictionary(Of Long, ForeignKeyInfo)
            For Each r In Query(db, "SELECT id, seq, ""table"", ""from"", ""to"", on_update, on_delete FROM pragma_foreign_key_list($a0) ORDER BY id, seq", table)
                Dim id = Convert.ToInt64(r(0))
                Dim fk As ForeignKeyInfo = Nothing
                If Not byId.TryGetValue(id, fk) Then
                    Dim referenced = CStr(r(2))
                    fk = New ForeignKeyInfo With {
                        .ForeignTable = table, .Table = If(Spelled(Tables(db), referenced), referenced),
                        .UpdateCascade = Store.Same(Convert.ToString(r(5)), "CASCADE"),
                        .DeleteCascade = Store.Same(Convert.ToString(r(6)), "CASCADE")}
                    byId.Add(id, fk)
                End If
                fk.ForeignColumns.Add(CStr(r(3)))
                If TypeOf r(4) Is DBNull Then
                    ' REFERENCES t with no column: the referenced table's primary key, column by column.
                    Dim key = Columns(db, fk.Table).FindAll(Function(c) c.PrimaryKey > 0)
                    key.Sort(Function(a, b) a.PrimaryKey.CompareTo(b.PrimaryKey))
                    Dim seq = CInt(Convert.ToInt64(r(1)))
                    fk.Columns.Add(If(seq < key.Count, key(seq).Name, ""))
                Else
                    fk.Columns.Add(CStr(r(4)))
                End If
            Next
            ' SQLite numbers a table's foreign keys from the last declared one.
            Dim list As New List(Of ForeignKeyInfo)(byId.Values)
            list.Reverse()
            Return list
        End Function

        ''' <summary>Whether the columns are the table's whole primary key or the columns of one of its unique indexes.</summary>
        Public Shared Function IsUniqueKey(db As Store, table As String, keyColumns As List(Of String)) As Boolean
            Dim keys As New Dictionary(Of String, List(Of String)) From {
                {"", Columns(db, table).FindAll(Function(c) c.PrimaryKey > 0).ConvertAll(Function(c) c.Name)}}
            For Each r In Query(db, "SELECT il.name, ii.name FROM pragma_index_list($a0) il JOIN pragma_index_info(il.name) ii WHERE il.""unique"" = 1", table)
                If Not keys.ContainsKey(CStr(r(0))) Then keys.Add(CStr(r(0)), New List(Of String))
                keys(CStr(r(0))).Add(Convert.ToString(r(1)))
            Next
            For Each key In keys.Values
                If key.Count = keyColumns.Count AndAlso key.TrueForAll(Function(k) keyColumns.Exists(Function(c) Store.Same(c, k))) Then Return True
            Next
            Return False
        End Function

        ''' <summary>
        ''' The columns SQLite gives for a saved query's SQL, prepared without running it: the PARAMETERS
        ''' declaration left out, each bracketed name SQLite reports as no such column (a parameter) read
        ''' as NULL, each column's declared type that of its base column. SQL SQLite cannot prepare has none.
        ''' </summary>
        Public Shared Function QueryColumns(db As Store, sql As String) As List(Of ColumnInfo)
            Dim list As New List(Of ColumnInfo)
            Dim text = QueryDef.WithoutParameters(sql)
            ' SchemaOnly still runs a statement that writes, so it runs in a transaction that is rolled back.
            Using conn = db.Open(), tx = conn.BeginTransaction(), cmd = conn.CreateCommand()
                cmd.Transaction = tx
                Do
                    cmd.CommandText = text
                    Try
                        Using rd = cmd.ExecuteReader(CommandBehavior.SchemaOnly)
                            If rd.FieldCount = 0 Then Return list
                            For Each r As DataRow In rd.GetSchemaTable().Rows
                                Dim baseName = Convert.ToString(r("BaseColumnName"))
                                Dim base = Columns(db, Convert.ToString(r("BaseTableName"))).Find(Function(c) Store.Same(c.Name, baseName))
                                list.Add(New ColumnInfo With {.Name = CStr(r("ColumnName")), .Declared = If(base Is Nothing, "", base.Declared)})
                            Next
                        End Using
                        Return list
                    Catch ex As SqliteException
                        Dim missing = Regex.Match(ex.Message, "no such column: (.+)'").Groups(1).Value
                        If missing = "" OrElse Not text.Contains("[" & missing & "]") Then Return list
                        text = text.Replace("[" & missing & "]", "NULL")
                    End Try
                Loop
            End Using
        End Function

        Public Shared Function RowCount(db As Store, table As String) As Integer
            Dim r = Query(db, "SELECT count(*) FROM """ & table.Replace("""", """""") & """")
            Return CInt(Convert.ToInt64(r(0)(0)))
        End Function

        Private Shared Function Names(db As Store, sql As String) As List(Of String)
            Return Query(db, sql).ConvertAll(Function(r) CStr(r(0)))
        End Function

        ''' <summary>Every row of a statement; the arguments are bound as $a0, $a1, ...</summary>
        Private Shared Function Query(db As Store, sql As String, ParamArray args As Object()) As List(Of Object())
            Dim rows As New List(Of Object())
            Using conn = db.Open()
                Using cmd = conn.CreateCommand()
                    cmd.CommandText = sql
                    For i = 0 To args.Length - 1
                        cmd.Parameters.AddWithValue("$a" & i, args(i))
                    Next
                    Using rd = cmd.ExecuteReader()
                        While rd.Read()
                            Dim values(rd.FieldCount - 1) As Object
                            rd.GetValues(values)
                            rows.Add(values)
                        End While
                    End Using
                End Using
            End Using
            Return rows
        End Function
    End Class

End Namespace
