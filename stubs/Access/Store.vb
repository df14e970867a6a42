' Stand-in for Microsoft Access (COM automation), which cannot be had on Linux: the part that reads
' the stand-in database file (SQLite, with the MSysAccessObjects metadata table) that every other
' class of this assembly answers from. The layout is in the project README.
Imports System.Collections.Generic
Imports Microsoft.Data.Sqlite

Namespace Access

    ''' <summary>One row of MSysAccessObjects; Value is a Boolean for True/False, else the text.</summary>
    Friend Class MetaRow
        Public ObjectType As String
        Public ObjectName As String
        Public ItemType As String
        Public ItemName As String
        Public [Property] As String
        Public Value As Object
    End Class

    ''' <summary>The opened stand-in database: its path and its metadata rows, in table order.</summary>
    Friend Class Store
        Public ReadOnly FilePath As String
        Public ReadOnly Meta As New List(Of MetaRow)

        Public Sub New(path As String)
            ' Access never creates the file it is asked to open.
            If Not IO.File.Exists(path) Then
                Throw New IO.FileNotFoundException("Microsoft Access 找不到数据库 '" & path & "'。", path)
            End If
            FilePath = path
            Using conn = Open()
                Using cmd = conn.CreateCommand()
                    cmd.CommandText = "SELECT count(*) FROM sqlite_master WHERE type='table' AND name='MSysAccessObjects'"
                    If CLng(cmd.ExecuteScalar()) = 0 Then Return
                    cmd.CommandText = "SELECT ObjectType, ObjectName, ItemType, ItemName, Property, Value FROM MSysAccessObjects ORDER BY rowid"
                    Using rd = cmd.ExecuteReader()
                        While rd.Read()
                            Meta.Add(New MetaRow With {
                                .ObjectType = Text(rd, 0), .ObjectName = Text(rd, 1), .ItemType = Text(rd, 2),
                                .ItemName = Text(rd, 3), .Property = Text(rd, 4), .Value = ToValue(Text(rd, 5))})
                        End While
                    End Using
                End Using
            End Using
        End Sub

        Private Shared Function Text(rd As SqliteDataReader, i As Integer) As String
            Return If(rd.IsDBNull(i), "", Convert.ToString(rd.GetValue(i)))
        End Function

        ''' <summary>True/False (any case) read as a Boolean, every other value as text.</summary>
        Public Shared Function ToValue(value As String) As Object
            If String.Equals(value, "True", StringComparison.OrdinalIgnoreCase) Then Return True
            If String.Equals(value, "False", StringComparison.OrdinalIgnoreCase) Then Return False
            Return value
        End Function

        ''' <summary>A new open connection to the file; never creates it.</summary>
        Public Function Open() As SqliteConnection
            Dim conn As New SqliteConnection(New SqliteConnectionStringBuilder With {
                .DataSource = FilePath, .Mode = SqliteOpenMode.ReadWrite}.ToString())
            conn.Open()
            Return conn
        End Function

        ''' <summary>The rows that match every name given (Nothing leaves that column free), ignoring case.</summary>
        Public Function Rows(objectType As String, Optional objectName As String = Nothing,
                             Optional itemType As String = Nothing, Optional itemName As String = Nothing) As List(Of MetaRow)
            Return Meta.FindAll(Function(r) Same(r.ObjectType, objectType) AndAlso (objectName Is Nothing OrElse Same(r.ObjectName, objectName)) _
                AndAlso (itemType Is Nothing OrElse Same(r.ItemType, itemType)) AndAlso (itemName Is Nothing OrElse Same(r.ItemName, itemName)))
        End Function

        ''' <summary>The value of one property among the rows, or Nothing when no row names it.</summary>
        Public Shared Function Find(rows As List(Of MetaRow), propertyName As String) As MetaRow
            Return rows.Find(Function(r) Same(r.Property, propertyName))
        End Function

        ''' <summary>Names of the objects of one type, in the order of their first row.</summary>
        Public Function ObjectNames(objectType As String) As List(Of String)
            Dim names As New List(Of String)
            For Each r In Rows(objectType)
                If Not names.Exists(Function(n) Same(n, r.ObjectName)) Then names.Add(r.ObjectName)
            Next
            Return names
        End Function

        ''' <summary>Names of the items of one kind under an object, in the order of their first row.</summary>
        Public Function ItemNames(objectType As String, objectName As String, itemType As String) As List(Of String)
            Dim names As New List(Of String)
            For Each r In Rows(objectType, objectName, itemType)
                If Not names.Exists(Function(n) Same(n, r.ItemName)) Then names.Add(r.ItemName)
            Next
            Return names
        End Function

        Public Shared Function Same(a As String, b As String) As Boolean
            Return String.Equals(a, b, StringComparison.OrdinalIgnoreCase)
        End Function
    End Class

    ''' <summary>AccessObject: an entry of AllTables, AllQueries, AllForms, AllReports or AllMacros.</summary>
    Public Class AccessObject
        Public ReadOnly Property Name As String
        Friend Sub New(name As String)
            Me.Name = name
        End Sub
    End Class

    ''' <summary>A collection (DAO's, AllForms, Controls, ...): Count and Item(i or name), 0-based; a missing index or name raises.</summary>
    Public Class NamedCollection(Of T)
        Private ReadOnly items As List(Of T)
        Private ReadOnly key As Func(Of T, String)

        Friend Sub New(items As IEnumerable(Of T), key As Func(Of T, String))
            Me.items = New List(Of T)(items)
            Me.key = key
        End Sub

        Public ReadOnly Property Count As Integer
            Get
                Return items.Count
            End Get
        End Property

        Default Public ReadOnly Property Item(index As Object) As T
            Get
                If TypeOf index Is String Then
                    For Each it In items
                        If Store.Same(key(it), CStr(index)) Then Return it
                    Next
                    Throw New ArgumentException("在此集合中找不到项目 '" & CStr(index) & "'。")
                End If
                Dim i = Convert.ToInt32(index)
                If i < 0 OrElse i >= items.Count Then Throw New ArgumentOutOfRangeException(NameOf(index), "在此集合中找不到项目 " & i & "。")
                Return items(i)
            End Get
        End Property
    End Class

    ''' <summary>AllTables, AllQueries, AllForms, AllReports, AllMacros.</summary>
    Public NotInheritable Class AllObjects
        Inherits NamedCollection(Of AccessObject)
        Friend Sub New(names As IEnumerable(Of String))
            MyBase.New(Enumerable.Select(names, Function(n) New AccessObject(n)), Function(o) o.Name)
        End Sub
    End Class

    ''' <summary>A Property object (DAO or Access): Name and Value.</summary>
    Public Class AccessProperty
        Public ReadOnly Property Name As String
        Public ReadOnly Property Value As Object
        Friend Sub New(name As String, value As Object)
            Me.Name = name
            Me.Value = value
        End Sub
    End Class

End Namespace
