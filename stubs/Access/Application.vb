' Stand-in for Microsoft Access's Application object (COM ProgID Access.Application), which cannot be
' had on Linux. AccessOperate reaches it late-bound, by member name, as it would the real one; this
' file holds the application itself, the other files the objects reached from it.
Namespace Access

    Partial Public Class Application
        Friend Db As Store

        Public ReadOnly Property Version As String
            Get
                Return "14.0"
            End Get
        End Property

        Public Property AutomationSecurity As Integer = 1

        ''' <summary>Opens the stand-in database; a missing file raises, nothing is created.</summary>
        Public Sub OpenCurrentDatabase(filepath As String)
            Db = New Store(filepath)
        End Sub

        Public Sub CloseCurrentDatabase()
            Db = Nothing
        End Sub

        Public Sub Quit(Optional [option] As Object = Nothing)
            Db = Nothing
        End Sub

        ''' <summary>The open database; raises as Access does when none is open.</summary>
        Friend ReadOnly Property Current As Store
            Get
                If Db Is Nothing Then Throw New InvalidOperationException("没有打开的数据库。")
                Return Db
            End Get
        End Property
    End Class

End Namespace
