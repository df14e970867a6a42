' Stand-in for Microsoft Access (COM automation), which cannot be had on Linux: the DAO objects reached
' through CurrentDb() (Database, TableDefs/TableDef, Fields/Field, Properties, QueryDefs/QueryDef,
' Relations/Relation), answered from the stand-in database's schema (Catalog in Data.vb) and its Table
' and Query rows of MSysAccessObjects. AccessOperate reaches them late-bound, by member name, so every
' name below is spelled as DAO spells it; indexes are 0-based, names match ignoring case, and a name or
' index the collection lacks raises, as DAO does.
Imports System.Collections.Generic
Imports System.Text.RegularExpressions

Namespace Access

    ''' <summary>The DAO Database of CurrentDb(): TableDefs, QueryDefs, Relations (each also with an index or name), Close().</summary>
    Public Class Database
        Private ReadOnly db As Store

        Friend Sub New(db As Store)
            Me.db = db
        End Sub

        ''' <summary>Every table of the file, system tables too; views are QueryDefs.</summary>
        Public ReadOnly Property TableDefs As TableDefs
            Get
                Return New TableDefs(Catalog.Tables(db).ConvertAll(Function(n) New TableDef(db, n)))
            End Get
        End Property

        Public ReadOnly Property TableDefs(index As Object) As TableDef
            Get
                Return AllTableDefs().Item(index)
            End Get
        End Property

        Public ReadOnly Property QueryDefs As QueryDefs
            Get
                Return New QueryDefs(Catalog.QueryNames(db).ConvertAll(Function(n) New QueryDef(db, n)))
            End Get
        End Property

        Public ReadOnly Property QueryDefs(index As Object) As QueryDef
            Get
                Return AllQueryDefs().Item(index)
            End Get
        End Property

        ''' <summary>One relation per foreign key, table by table.</summary>
        Public ReadOnly Property Relations As Relations
            Get
                Dim list As New List(Of Relation)
                For Each t In Catalog.Tables(db)
                    For Each fk In Catalog.ForeignKeys(db, t)
                        list.Add(New Relation(db, fk))
                    Next
                Next
                Return New Relations(list)
            End Get
        End Property

        Public ReadOnly Property Relations(index As Object) As Relation
            Get
                Return AllRelations().Item(index)
            End Get
        End Property

        ''' <summary>Nothing is held open between calls, so there is nothing to release.</summary>
        Public Sub Close()
        End Sub

        Private Function AllTableDefs() As TableDefs
            Return TableDefs
        End Function

        Private Function AllQueryDefs() As QueryDefs
            Return QueryDefs
        End Function

        Private Function AllRelations() As Relations
            Return Relations
        End Function
    End Class

    Public NotInheritable Class TableDefs
        Inherits NamedCollection(Of TableDef)
        Friend Sub New(items As IEnumerable(Of TableDef))
            MyBase.New(items, Function(t) t.Name)
        End Sub
    End Class

    Public NotInheritable Class QueryDefs
        Inherits NamedCollection(Of QueryDef)
        Friend Sub New(items As IEnumerable(Of QueryDef))
            MyBase.New(items, Function(q) q.Name)
        End Sub
    End Class

    Public NotInheritable Class Relations
        Inherits NamedCollection(Of Relation)
        Friend Sub New(items As IEnumerable(Of Relation))
            MyBase.New(items, Function(r) r.Name)
        End Sub
    End Class

    Public NotInheritable Class Fields
        Inherits NamedCollection(Of Field)
        Friend Sub New(items As IEnumerable(Of Field))
            MyBase.New(items, Function(f) f.Name)
        End Sub
    End Class

    Public NotInheritable Class RelationFields
        Inherits NamedCollection(Of RelationField)
        Friend Sub New(items As IEnumerable(Of RelationField))
            MyBase.New(items, Function(f) f.Name)
        End Sub
    End Class

    ''' <summary>A DAO Properties collection. Item(name) of a name it lacks raises.</summary>
    Public NotInheritable Class Properties
        Inherits NamedCollection(Of DaoProperty)
        Friend Sub New(items As IEnumerable(Of DaoProperty))
            MyBase.New(items, Function(p) p.Name)
        End Sub

        ''' <summary>
        ''' The built-in properties, in order, then one property per distinct Property of the rows (first
        ''' row wins). A row naming a built-in one sets its value in place (converted to the built-in's
        ''' type when it can be), except the names in fixedNames, which the schema gives.
        ''' </summary>
        Friend Shared Function Merge(builtIns As List(Of DaoProperty), rows As List(Of MetaRow), fixedNames As String()) As Properties
            Dim list As New List(Of DaoProperty)(builtIns)
            For Each r In rows
                If String.IsNullOrEmpty(r.Property) Then Continue For
                Dim at = list.FindIndex(Function(p) Store.Same(p.Name, r.Property))
                If at < 0 Then
                    list.Add(New DaoProperty(r.Property, r.Value))
                ElseIf at < builtIns.Count AndAlso list(at) Is builtIns(at) _
                        AndAlso Not Array.Exists(fixedNames, Function(n) Store.Same(n, r.Property)) Then
                    list(at) = New DaoProperty(list(at).Name, Converted(r.Value, list(at).Value))
                End If
            Next
            Return New Properties(list)
        End Function

        Private Shared Function Converted(value As Object, sample As Object) As Object
            If sample Is Nothing OrElse TypeOf sample Is String Then Return value
            Try
                Return Convert.ChangeType(value, sample.GetType(), Globalization.CultureInfo.InvariantCulture)
            Catch ex As Exception When TypeOf ex Is FormatException OrElse TypeOf ex Is InvalidCastException OrElse TypeOf ex Is OverflowException
                Return value
            End Try
        End Function

        ''' <summary>The value of a property the collection holds.</summary>
        Friend Function ValueOf(name As String) As Object
            Return Item(name).Value
        End Function
    End Class

    ''' <summary>A DAO Property: Name and Value, the value also as "value" (Access's names ignore case; a check reads "value").</summary>
    Public Class DaoProperty
        Inherits AccessProperty

        Friend Sub New(name As String, value As Object)
            MyBase.New(name, value)
        End Sub

        Public Shadows ReadOnly Property value As Object
            Get
                Return MyBase.Value
            End Get
        End Property
    End Class

    ''' <summary>
    ''' A table: Name, Fields, Properties (DAO's own first, then the Table rows with ItemType ''),
    ''' ValidationRule, ValidationText. Its fields are read once, when first asked for.
    ''' </summary>
    Public Class TableDef
        Private ReadOnly db As Store
        Private loaded As Fields

        Public ReadOnly Property Name As String

        Friend Sub New(db As Store, name As String)
            Me.db = db
            Me.Name = name
        End Sub

        Public ReadOnly Property Fields As Fields
            Get
                If loaded Is Nothing Then
                    loaded = New Fields(Catalog.Columns(db, Name).ConvertAll(
                        Function(c) Field.FromColumn(c, db.Rows("Table", Name, "Field", c.Name))))
                End If
                Return loaded
            End Get
        End Property

        Public ReadOnly Property Fields(index As Object) As Field
            Get
                Return AllFields().Item(index)
            End Get
        End Property

        ''' <summary>
        ''' Name, Updatable, DateCreated, LastUpdated, Connect, Attributes, SourceTableName, RecordCount,
        ''' ValidationRule, ValidationText, then the Table rows. A table with a Connect row is a linked one
        ''' (Attributes dbAttachedTable or dbAttachedODBC, SourceTableName its own name unless a row gives it,
        ''' RecordCount -1).
        ''' </summary>
        Public ReadOnly Property Properties As Properties
            Get
                Dim rows = db.Rows("Table", Name, "", "")
                Dim connectRow = Store.Find(rows, "Connect")
                Dim connect = If(connectRow Is Nothing, "", Convert.ToString(connectRow.Value))
                Dim linked = connect <> ""
                Dim attributes As Integer = 0
                If Catalog.IsSystem(Name) Then
                    attributes = &H80000002          ' dbSystemObject
                ElseIf connect.StartsWith("ODBC;", StringComparison.OrdinalIgnoreCase) Then
                    attributes = &H20000000          ' dbAttachedODBC
                ElseIf linked Then
                    attributes = &H40000000          ' dbAttachedTable
                End If
                Dim stamp = IO.File.GetLastWriteTime(db.FilePath)
                Dim builtIns As New List(Of DaoProperty) From {
                    New DaoProperty("Name", Name),
                    New DaoProperty("Updatable", True),
                    New DaoProperty("DateCreated", IO.File.GetCreationTime(db.FilePath)),
                    New DaoProperty("LastUpdated", stamp),
                    New DaoProperty("Connect", ""),
                    New DaoProperty("Attributes", attributes),
                    New DaoProperty("SourceTableName", If(linked, Name, "")),
                    New DaoProperty("RecordCount", If(linked, -1, Catalog.RowCount(db, Name))),
                    New DaoProperty("ValidationRule", ""),
                    New DaoProperty("ValidationText", "")}
                Return Global.Access.Properties.Merge(builtIns, rows, {"Name", "DateCreated", "LastUpdated", "RecordCount"})
            End Get
        End Property

        Public ReadOnly Property Properties(index As Object) As DaoProperty
            Get
                Return AllProperties().Item(index)
            End Get
        End Property

        Public ReadOnly Property ValidationRule As String
            Get
                Return Convert.ToString(AllProperties().ValueOf("ValidationRule"))
            End Get
        End Property

        Public ReadOnly Property ValidationText As String
            Get
                Return Convert.ToString(AllProperties().ValueOf("ValidationText"))
            End Get
        End Property

        Private Function AllFields() As Fields
            Return Fields
        End Function

        Private Function AllProperties() As Properties
            Return Properties
        End Function
    End Class

    ''' <summary>
    ''' A field of a table or query: Name, Type, Size, Required, DefaultValue, ValidationRule,
    ''' ValidationText, and Properties: those seven always, then the Field rows' own (Caption, Format,
    ''' InputMask, DecimalPlaces, ...); a name it lacks raises.
    ''' </summary>
    Public Class Field
        Private ReadOnly props As Properties

        Private Sub New(props As Properties)
            Me.props = props
        End Sub

        ''' <summary>
        ''' A column of a table, view or query: type and size from its declared Jet type name, Required from NOT
        ''' NULL, DefaultValue from DEFAULT; the rows cannot change those, they give the rest.
        ''' </summary>
        Friend Shared Function FromColumn(column As ColumnInfo, rows As List(Of MetaRow)) As Field
            Dim size As Integer
            Dim fieldType = JetType(column.Declared, size)
            Return New Field(Global.Access.Properties.Merge(BuiltIns(column.Name, fieldType, size, column.NotNull, DefaultValueOf(column.DefaultText, fieldType)),
                                              rows, {"Name", "Type", "Size", "Required", "DefaultValue"}))
        End Function

        Private Shared Function BuiltIns(name As String, fieldType As Short, size As Integer, required As Boolean, defaultValue As String) As List(Of DaoProperty)
            Return New List(Of DaoProperty) From {
                New DaoProperty("Name", name),
                New DaoProperty("Type", fieldType),
                New DaoProperty("Size", size),
                New DaoProperty("Required", required),
                New DaoProperty("DefaultValue", defaultValue),
                New DaoProperty("ValidationRule", ""),
                New DaoProperty("ValidationText", "")}
        End Function

        ''' <summary>DAO Field.Type and Size of a declared Jet type name (the layout's table); any other name reads as Text(255).</summary>
        Friend Shared Function JetType(declared As String, ByRef size As Integer) As Short
            Dim m = Regex.Match(If(declared, ""), "^\s*(\w+)\s*(?:\(\s*(\d+))?")
            Dim n = If(m.Groups(2).Success, Integer.Parse(m.Groups(2).Value), 255)
            Select Case m.Groups(1).Value.ToUpperInvariant()
                Case "TEXT", "VARCHAR" : size = n : Return 10
                Case "MEMO", "LONGTEXT" : size = 0 : Return 12
                Case "BYTE" : size = 1 : Return 2
                Case "SHORT", "SMALLINT" : size = 2 : Return 3
                Case "LONG", "INTEGER", "INT", "COUNTER", "AUTOINCREMENT" : size = 4 : Return 4
                Case "SINGLE", "REAL" : size = 4 : Return 6
                Case "DOUBLE", "FLOAT" : size = 8 : Return 7
                Case "CURRENCY", "MONEY" : size = 8 : Return 5
                Case "DATETIME", "DATE" : size = 8 : Return 8
                Case "BIT", "YESNO" : size = 1 : Return 1
                Case "OLEOBJECT", "LONGBINARY" : size = 0 : Return 11
                Case "DECIMAL", "NUMERIC" : size = 16 : Return 20
                Case Else : size = 255 : Return 10
            End Select
        End Function

        ''' <summary>
        ''' DefaultValue as Access shows it: a quoted default of a Text or Memo field in double quotes
        ''' ('abc' → "abc"), of a Date field between # (unless it already is), of any other as it is; an
        ''' expression in parentheses without them; no DEFAULT → "".
        ''' </summary>
        Private Shared Function DefaultValueOf(text As String, fieldType As Short) As String
            If text Is Nothing Then Return ""
            Dim t = text.Trim()
            If t.Length >= 2 AndAlso t.StartsWith("'") AndAlso t.EndsWith("'") Then
                Dim literal = t.Substring(1, t.Length - 2).Replace("''", "'")
                Select Case fieldType
                    Case 10, 12 : Return """" & literal & """"
                    Case 8 : Return If(literal.StartsWith("#"), literal, "#" & literal & "#")
                    Case Else : Return literal
                End Select
            End If
            If t.Length >= 2 AndAlso t.StartsWith("(") AndAlso t.EndsWith(")") Then Return t.Substring(1, t.Length - 2).Trim()
            Return t
        End Function

        Public ReadOnly Property Name As String
            Get
                Return CStr(props.ValueOf("Name"))
            End Get
        End Property

        Public ReadOnly Property [Type] As Short
            Get
                Return Convert.ToInt16(props.ValueOf("Type"))
            End Get
        End Property

        Public ReadOnly Property Size As Integer
            Get
                Return Convert.ToInt32(props.ValueOf("Size"))
            End Get
        End Property

        Public ReadOnly Property Required As Boolean
            Get
                Return Convert.ToBoolean(props.ValueOf("Required"))
            End Get
        End Property

        Public ReadOnly Property DefaultValue As String
            Get
                Return Convert.ToString(props.ValueOf("DefaultValue"))
            End Get
        End Property

        Public ReadOnly Property ValidationRule As String
            Get
                Return Convert.ToString(props.ValueOf("ValidationRule"))
            End Get
        End Property

        Public ReadOnly Property ValidationText As String
            Get
                Return Convert.ToString(props.ValueOf("ValidationText"))
            End Get
        End Property

        Public ReadOnly Property Properties As Properties
            Get
                Return props
            End Get
        End Property

        Public ReadOnly Property Properties(index As Object) As DaoProperty
            Get
                Return props.Item(index)
            End Get
        End Property
    End Class

    ''' <summary>
    ''' A saved query: a view, or the objects of the Query rows. SQL is its Query row's SQL, else the
    ''' view's SELECT text; Type follows from the SQL; Fields are the view's columns, else the columns
    ''' SQLite gives for the SQL (Catalog.QueryColumns); the Field rows add properties to them.
    ''' </summary>
    Public Class QueryDef
        Private ReadOnly db As Store
        Private loaded As Fields

        Public ReadOnly Property Name As String

        Friend Sub New(db As Store, name As String)
            Me.db = db
            Me.Name = name
        End Sub

        Public ReadOnly Property SQL As String
            Get
                Dim row = Store.Find(db.Rows("Query", Name, "", ""), "SQL")
                If row IsNot Nothing Then Return Convert.ToString(row.Value)
                Return If(Catalog.ViewText(db, Name), "")
            End Get
        End Property

        ''' <summary>dbQSelect 0, dbQCrosstab 16, dbQDelete 32, dbQUpdate 48, dbQAppend 64, dbQMakeTable 80, dbQSetOperation (union) 128.</summary>
        Public ReadOnly Property [Type] As Short
            Get
                Return QueryType(SQL)
            End Get
        End Property

        ''' <summary>The SQL without its PARAMETERS declaration, which ends at the first semicolon.</summary>
        Friend Shared Function WithoutParameters(sql As String) As String
            Dim s = If(sql, "").Trim()
            If Not Regex.IsMatch(s, "^PARAMETERS\b", RegexOptions.IgnoreCase) Then Return s
            Dim semi = s.IndexOf(";"c)
            Return If(semi < 0, "", s.Substring(semi + 1))
        End Function

        Friend Shared Function QueryType(sql As String) As Short
            Dim s = WithoutParameters(sql).TrimStart(" "c, ControlChars.Tab, ControlChars.Cr, ControlChars.Lf, "("c)
            Select Case Regex.Match(s, "^\w+").Value.ToUpperInvariant()
                Case "TRANSFORM" : Return 16
                Case "DELETE" : Return 32
                Case "UPDATE" : Return 48
                Case "INSERT" : Return 64
                Case "SELECT"
                    Const opts = RegexOptions.IgnoreCase Or RegexOptions.Singleline
                    If Regex.IsMatch(s, "^SELECT\b(?:(?!\bFROM\b).)*\bINTO\b", opts) Then Return 80
                    If Regex.IsMatch(s, "\bUNION\b", opts) Then Return 128
                    Return 0
                Case Else : Return 0
            End Select
        End Function

        Public ReadOnly Property Fields As Fields
            Get
                If loaded Is Nothing Then
                    Dim columns = If(Catalog.Spelled(Catalog.Views(db), Name) IsNot Nothing, Catalog.Columns(db, Name), Catalog.QueryColumns(db, SQL))
                    loaded = New Fields(columns.ConvertAll(
                        Function(c) Field.FromColumn(c, db.Rows("Query", Name, "Field", c.Name))))
                End If
                Return loaded
            End Get
        End Property

        Public ReadOnly Property Fields(index As Object) As Field
            Get
                Return AllFields().Item(index)
            End Get
        End Property

        ''' <summary>Name, DateCreated, LastUpdated, Type, SQL, Updatable, Connect, ReturnsRecords, then the Query rows with ItemType ''.</summary>
        Public ReadOnly Property Properties As Properties
            Get
                Dim text = SQL
                Dim kind = QueryType(text)
                Dim stamp = IO.File.GetLastWriteTime(db.FilePath)
                Dim builtIns As New List(Of DaoProperty) From {
                    New DaoProperty("Name", Name),
                    New DaoProperty("DateCreated", IO.File.GetCreationTime(db.FilePath)),
                    New DaoProperty("LastUpdated", stamp),
                    New DaoProperty("Type", kind),
                    New DaoProperty("SQL", text),
                    New DaoProperty("Updatable", True),
                    New DaoProperty("Connect", ""),
                    New DaoProperty("ReturnsRecords", kind = 0 OrElse kind = 16 OrElse kind = 128)}
                Return Global.Access.Properties.Merge(builtIns, db.Rows("Query", Name, "", ""), {"Name", "DateCreated", "LastUpdated", "Type", "SQL", "ReturnsRecords"})
            End Get
        End Property

        Public ReadOnly Property Properties(index As Object) As DaoProperty
            Get
                Return AllProperties().Item(index)
            End Get
        End Property

        Private Function AllFields() As Fields
            Return Fields
        End Function

        Private Function AllProperties() As Properties
            Return Properties
        End Function
    End Class

    ''' <summary>
    ''' A relationship, one per foreign key: Name is the primary table's name then the foreign table's,
    ''' Table the referenced (primary) table, ForeignTable the one holding the key, Attributes
    ''' dbRelationUpdateCascade (256) + dbRelationDeleteCascade (4096) + dbRelationUnique (1) when the
    ''' key's columns are the foreign table's whole primary key or a unique index, plus the value of the
    ''' relation's Relation row Attributes (dbRelationDontEnforce 2, dbRelationLeft 16777216,
    ''' dbRelationRight 33554432), which a foreign key cannot declare.
    ''' </summary>
    Public Class Relation
        Private ReadOnly db As Store
        Private ReadOnly fk As ForeignKeyInfo

        Friend Sub New(db As Store, fk As ForeignKeyInfo)
            Me.db = db
            Me.fk = fk
        End Sub

        Public ReadOnly Property Name As String
            Get
                Return fk.Table & fk.ForeignTable
            End Get
        End Property

        Public ReadOnly Property Table As String
            Get
                Return fk.Table
            End Get
        End Property

        Public ReadOnly Property ForeignTable As String
            Get
                Return fk.ForeignTable
            End Get
        End Property

        Public ReadOnly Property Attributes As Integer
            Get
                Dim row = Store.Find(db.Rows("Relation", Name, "", ""), "Attributes")
                Return If(fk.UpdateCascade, 256, 0) + If(fk.DeleteCascade, 4096, 0) _
                    + If(Catalog.IsUniqueKey(db, fk.ForeignTable, fk.ForeignColumns), 1, 0) + If(row Is Nothing, 0, CInt(row.Value))
            End Get
        End Property

        Public ReadOnly Property Fields As RelationFields
            Get
                Dim list As New List(Of RelationField)
                For j = 0 To fk.Columns.Count - 1
                    list.Add(New RelationField(fk.Columns(j), fk.ForeignColumns(j)))
                Next
                Return New RelationFields(list)
            End Get
        End Property

        Public ReadOnly Property Fields(index As Object) As RelationField
            Get
                Return AllFields().Item(index)
            End Get
        End Property

        Private Function AllFields() As RelationFields
            Return Fields
        End Function
    End Class

    ''' <summary>A field of a relation: Name (the referenced column) and ForeignName (the column holding the key).</summary>
    Public Class RelationField
        Public ReadOnly Property Name As String
        Public ReadOnly Property ForeignName As String

        Friend Sub New(name As String, foreignName As String)
            Me.Name = name
            Me.ForeignName = foreignName
        End Sub
    End Class

End Namespace
