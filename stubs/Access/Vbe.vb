' Stand-in for Microsoft Access (COM automation), which cannot be had on Linux: the VBA editor's
' object model as the checks reach it (VBE.ActiveVBProject.VBComponents, each component's
' CodeModule), read from the Module rows of MSysAccessObjects: ObjectName is the component name
' (Form_frmLogin, Module1), the Code property its text, lines separated by CRLF.
Imports System.Collections.Generic
Imports System.Text.RegularExpressions

Namespace Access

    Partial Public Class Application
        Public ReadOnly Property VBE As VBE
            Get
                Return New VBE(Me)
            End Get
        End Property
    End Class

    Public Class VBE
        Private ReadOnly app As Application

        Friend Sub New(app As Application)
            Me.app = app
        End Sub

        ''' <summary>The open database's project; raises when none is open.</summary>
        Public ReadOnly Property ActiveVBProject As VBProject
            Get
                Return New VBProject(app.Current)
            End Get
        End Property
    End Class

    Public Class VBProject
        Private ReadOnly db As Store

        Friend Sub New(db As Store)
            Me.db = db
        End Sub

        Public ReadOnly Property VBComponents As VBComponents
            Get
                Return New VBComponents(db.ObjectNames("Module").ConvertAll(
                    Function(n) New VBComponent(n, Form.ValueOf(db.Rows("Module", n, "", ""), "Code"))))
            End Get
        End Property
    End Class

    ''' <summary>VBComponents: Count, and Item(i), a method, 1-based (or Item(name)).</summary>
    Public Class VBComponents
        Private ReadOnly items As List(Of VBComponent)

        Friend Sub New(items As List(Of VBComponent))
            Me.items = items
        End Sub

        Public ReadOnly Property Count As Integer
            Get
                Return items.Count
            End Get
        End Property

        Public Function Item(index As Object) As VBComponent
            If TypeOf index Is String Then
                Dim found = items.Find(Function(c) Store.Same(c.Name, CStr(index)))
                If found Is Nothing Then Throw New IndexOutOfRangeException("下标越界：没有部件 '" & CStr(index) & "'。")
                Return found
            End If
            Dim i = CLng(index)
            If i < 1 OrElse i > items.Count Then Throw New IndexOutOfRangeException("下标越界：部件 " & i & " 不存在。")
            Return items(CInt(i) - 1)
        End Function
    End Class

    Public Class VBComponent
        Public ReadOnly Property Name As String
        Public ReadOnly Property CodeModule As CodeModule

        Friend Sub New(name As String, code As Object)
            Me.Name = name
            CodeModule = New CodeModule(CStr(code))
        End Sub
    End Class

    ''' <summary>A component's code: CountOfLines, Lines(start, count) and Find, with 1-based lines and columns.</summary>
    Public Class CodeModule
        Private ReadOnly text As New List(Of String)

        Friend Sub New(code As String)
            If code = "" Then Return
            text.AddRange(Regex.Split(code, "\r\n|\n|\r"))
            ' A line break ends the last line; it does not start another one.
            If text(text.Count - 1) = "" Then text.RemoveAt(text.Count - 1)
        End Sub

        Public ReadOnly Property CountOfLines As Integer
            Get
                Return text.Count
            End Get
        End Property

        ''' <summary>Lines start to start+count-1 joined with CRLF (those past the end are left out).</summary>
        Public ReadOnly Property Lines(startLine As Object, count As Object) As String
            Get
                Dim first = CLng(startLine), n = CLng(count)
                If first < 1 OrElse n < 0 Then Throw New ArgumentException("无效的过程调用或参数：Lines(" & first & ", " & n & ")。")
                Dim last = Math.Min(first + n - 1, text.Count)
                Dim picked As New List(Of String)
                For i = first To last
                    picked.Add(text(CInt(i) - 1))
                Next
                Return String.Join(vbCrLf, picked)
            End Get
        End Property

        ''' <summary>
        ''' Searches for target between (startLine, startColumn) and (endLine, endColumn); -1 (or a
        ''' value past the end) for endLine means the last line, for endColumn the end of the line.
        ''' A match is a substring within one line, ignoring case unless matchCase. When found, the
        ''' four positions are set to the match (endColumn one past its last character), as VBA does.
        ''' </summary>
        Public Function Find(target As String, ByRef startLine As Object, ByRef startColumn As Object,
                             ByRef endLine As Object, ByRef endColumn As Object,
                             wholeWord As Object, matchCase As Object) As Boolean
            If String.IsNullOrEmpty(target) OrElse text.Count = 0 Then Return False
            Dim comparison = If(CBool(matchCase), StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase)
            Dim firstLine = Math.Max(1, CInt(startLine)), firstColumn = Math.Max(1, CInt(startColumn))
            Dim lastLine = CInt(endLine), lastColumn = CInt(endColumn)
            If lastLine < 1 OrElse lastLine > text.Count Then lastLine = text.Count
            For line = firstLine To lastLine
                Dim s = text(line - 1)
                Dim from = If(line = firstLine, firstColumn - 1, 0)
                ' The match must end before the column endColumn names on the last line.
                Dim upTo = If(line = lastLine AndAlso lastColumn > 0, Math.Min(lastColumn - 1, s.Length), s.Length)
                Dim at = If(from <= upTo, s.IndexOf(target, from, comparison), -1)
                While at >= 0 AndAlso at + target.Length <= upTo
                    If Not CBool(wholeWord) OrElse IsWord(s, at, target.Length) Then
                        startLine = line
                        endLine = line
                        startColumn = at + 1
                        endColumn = at + 1 + target.Length
                        Return True
                    End If
                    at = s.IndexOf(target, at + 1, comparison)
                End While
            Next
            Return False
        End Function

        ''' <summary>Whether the match at (at, length) is bounded by characters that cannot be part of a name.</summary>
        Private Shared Function IsWord(s As String, at As Integer, length As Integer) As Boolean
            Dim nameChar = Function(c As Char) Char.IsLetterOrDigit(c) OrElse c = "_"c
            Return (at = 0 OrElse Not nameChar(s(at - 1))) AndAlso (at + length >= s.Length OrElse Not nameChar(s(at + length)))
        End Function
    End Class

End Namespace
