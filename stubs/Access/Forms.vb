' Stand-in for Microsoft Access (COM automation), which cannot be had on Linux: forms, reports, their
' sections, group levels and controls, DoCmd.OpenForm/OpenReport, the Forms and Reports of the
' application and the AllForms, AllReports and AllMacros lists, all read from the Form, Report and
' Macro rows of MSysAccessObjects. AccessOperate reaches them late-bound, by member name, so every
' name below is spelled as Access spells it.
Imports System.Collections.Generic
Imports System.Runtime.CompilerServices

Namespace Access

    Partial Public Class Application
        Private ReadOnly openedForms As New List(Of Form)
        Private ReadOnly openedReports As New List(Of Form)

        Public ReadOnly Property DoCmd As DoCmd
            Get
                Return New DoCmd(Me)
            End Get
        End Property

        ''' <summary>Forms(i): the open forms in the order they were opened (0-based), or Forms(name).</summary>
        Public ReadOnly Property Forms(index As Object) As Form
            Get
                Return Pick(Opened(openedForms), index, "窗体")
            End Get
        End Property

        ''' <summary>Reports(i) or Reports(name): an open report.</summary>
        Public ReadOnly Property Reports(index As Object) As Form
            Get
                Return Pick(Opened(openedReports), index, "报表")
            End Get
        End Property

        ''' <summary>Opens a form or report (a name with no row raises); one already open stays as it is.</summary>
        Friend Sub OpenObject(objectType As String, name As Object)
            Dim db = Current
            Dim kind = If(objectType = "Form", "窗体", "报表")
            Dim realName = db.ObjectNames(objectType).Find(Function(n) Store.Same(n, CStr(name)))
            If realName Is Nothing Then
                Throw New ArgumentException(kind & "名称 '" & CStr(name) & "' 拼写错误或引用了不存在的" & kind & "。")
            End If
            Dim list = Opened(If(objectType = "Form", openedForms, openedReports))
            If Not list.Exists(Function(f) Store.Same(f.Name, realName)) Then
                list.Add(If(objectType = "Form", New Form(db, objectType, realName), New Report(db, realName)))
            End If
        End Sub

        ''' <summary>The open ones of the current database (those of a database closed since are dropped).</summary>
        Private Function Opened(list As List(Of Form)) As List(Of Form)
            list.RemoveAll(Function(f) f.Db IsNot Db)
            Return list
        End Function

        Private Shared Function Pick(list As List(Of Form), index As Object, kind As String) As Form
            If TypeOf index Is String Then
                Dim found = list.Find(Function(f) Store.Same(f.Name, CStr(index)))
                If found Is Nothing Then Throw New ArgumentException("Microsoft Access 找不到在 Visual Basic 代码中引用的" & kind & " '" & CStr(index) & "'。")
                Return found
            End If
            Dim i = CInt(index)
            If i < 0 OrElse i >= list.Count Then Throw New ArgumentOutOfRangeException(NameOf(index), "引用" & kind & "所用的编号 " & i & " 无效。")
            Return list(i)
        End Function
    End Class

    Partial Public Class CurrentProject
        Public ReadOnly Property AllForms As AllObjects
            Get
                Return New AllObjects(App.Current.ObjectNames("Form"))
            End Get
        End Property

        Public ReadOnly Property AllReports As AllObjects
            Get
                Return New AllObjects(App.Current.ObjectNames("Report"))
            End Get
        End Property

        Public ReadOnly Property AllMacros As AllObjects
            Get
                Return New AllObjects(App.Current.ObjectNames("Macro"))
            End Get
        End Property
    End Class

    ''' <summary>DoCmd: OpenForm and OpenReport; the view (1 = design) changes nothing here.</summary>
    Public Class DoCmd
        Private ReadOnly app As Application

        Friend Sub New(app As Application)
            Me.app = app
        End Sub

        ''' <summary>
        ''' OpenForm here requires the view argument, ignores it, and takes no other parameters. In
        ''' Access the view is optional and defaults to normal view, and a view of 1 opens the form
        ''' in design view. Access's OpenForm also accepts FilterName, WhereCondition, DataMode,
        ''' WindowMode and OpenArgs, so a call that passes any of them has no matching member here.
        ''' </summary>
        Public Sub OpenForm(formName As Object, view As Object)
            app.OpenObject("Form", formName)
        End Sub

        ''' <summary>
        ''' OpenReport here also requires the view argument, ignores it, and only adds the report to
        ''' the open list. In Access the view is optional, and the default normal view sends the
        ''' report straight to the printer. A view of 2 previews the report, and 1 opens it in
        ''' design view.
        ''' </summary>
        Public Sub OpenReport(reportName As Object, view As Object)
            app.OpenObject("Report", reportName)
        End Sub
    End Class

    ''' <summary>An open form (and the base of Report): its controls, sections and own properties (ItemType '').</summary>
    Public Class Form
        Friend ReadOnly Db As Store
        Friend ReadOnly ObjectType As String
        Public ReadOnly Property Name As String

        Friend Sub New(db As Store, objectType As String, name As String)
            Me.Db = db
            Me.ObjectType = objectType
            Me.Name = name
        End Sub

        ''' <summary>Every control, in the order of its first row, whatever its section.</summary>
        Public ReadOnly Property Controls As Controls
            Get
                Return New Controls(AllControls())
            End Get
        End Property

        ''' <summary>Section(i): raises when no Section row and no control names section i.</summary>
        Public ReadOnly Property Section(index As Object) As Section
            Get
                Dim n = CInt(index)
                Dim inSection = AllControls().FindAll(Function(c) c.SectionNumber = n)
                Dim rows = Db.Rows(ObjectType, Name, "Section", CStr(n))
                If rows.Count = 0 AndAlso inSection.Count = 0 Then
                    Throw New ArgumentOutOfRangeException(NameOf(index), "输入的节号 " & n & " 无效：'" & Name & "' 没有这个节。")
                End If
                Return New Section(rows, inSection)
            End Get
        End Property

        ''' <summary>Properties(name): raises for a name with no row.</summary>
        Public ReadOnly Property Properties(propertyName As Object) As AccessProperty
            Get
                Return PropertyOf(OwnRows(), CStr(propertyName))
            End Get
        End Property

        ''' <summary>
        ''' Every form and report property here is read-only, and a property with no row reads as ""
        ''' (see Prop). In Access these properties can be set, and they always hold a value, which
        ''' is Access's own default when nothing was set.
        ''' </summary>
        Public ReadOnly Property Caption As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property RecordSource As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property MinMaxButtons As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property NavigationButtons As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ScrollBars As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Picture As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property DividingLines As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property BorderStyle As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property CloseButton As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property RecordSelectors As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property AllowAdditions As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property AllowDeletions As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property AllowEdits As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property AllowFilters As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Filter As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ControlBox As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property PictureTiling As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property GridX As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property GridY As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OrderBy As Object
            Get
                Return Prop()
            End Get
        End Property

        Friend Function OwnRows() As List(Of MetaRow)
            Return Db.Rows(ObjectType, Name, "", "")
        End Function

        Friend Function AllControls() As List(Of Control)
            Return Db.ItemNames(ObjectType, Name, "Control").ConvertAll(Function(c) New Control(Db, ObjectType, Name, c))
        End Function

        ''' <summary>A named property: the row's value, or "" when there is none.</summary>
        Protected Function Prop(<CallerMemberName> Optional propertyName As String = Nothing) As Object
            Return ValueOf(OwnRows(), propertyName)
        End Function

        ''' <summary>
        ''' The value comes back as a Boolean for True/False and as text for anything else. So
        ''' numeric settings such as GridX, Left or FontSize come back as strings, where Access
        ''' returns them as numbers.
        ''' </summary>
        Friend Shared Function ValueOf(rows As List(Of MetaRow), propertyName As String) As Object
            Dim r = Store.Find(rows, propertyName)
            Return If(r Is Nothing, "", r.Value)
        End Function

        Friend Shared Function PropertyOf(rows As List(Of MetaRow), propertyName As String) As AccessProperty
            Dim r = Store.Find(rows, propertyName)
            If r Is Nothing Then Throw New ArgumentException("输入的表达式对属性 '" & propertyName & "' 的引用无效。")
            Return New AccessProperty(r.Property, r.Value)
        End Function
    End Class

    ''' <summary>An open report: what a form has, plus its group levels and page header/footer settings.</summary>
    Public Class Report
        Inherits Form

        Friend Sub New(db As Store, name As String)
            MyBase.New(db, "Report", name)
        End Sub

        ''' <summary>GroupLevel(i): from the GroupLevel rows with ItemName i; raises past the last level.</summary>
        Public ReadOnly Property GroupLevel(index As Object) As GroupLevel
            Get
                Dim n = CInt(index)
                Dim rows = Db.Rows(ObjectType, Name, "GroupLevel", CStr(n))
                If rows.Count = 0 Then
                    Throw New ArgumentOutOfRangeException(NameOf(index), "输入的表达式对 GroupLevel 属性的引用无效：报表 '" & Name & "' 没有第 " & n & " 个分组级别。")
                End If
                Return New GroupLevel(rows)
            End Get
        End Property

        Public ReadOnly Property PageHeader As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property PageFooter As Object
            Get
                Return Prop()
            End Get
        End Property
    End Class

    ''' <summary>A section of a form or report: its controls and its own Section rows.</summary>
    Public Class Section
        Private ReadOnly rows As List(Of MetaRow)
        Private ReadOnly inSection As List(Of Control)

        Friend Sub New(rows As List(Of MetaRow), inSection As List(Of Control))
            Me.rows = rows
            Me.inSection = inSection
        End Sub

        Public ReadOnly Property Controls As Controls
            Get
                Return New Controls(inSection)
            End Get
        End Property

        Public ReadOnly Property Properties(propertyName As Object) As AccessProperty
            Get
                Return Form.PropertyOf(rows, CStr(propertyName))
            End Get
        End Property
    End Class

    ''' <summary>A group level of a report; a property with no row reads as Access's default.</summary>
    Public Class GroupLevel
        Private ReadOnly rows As List(Of MetaRow)

        Friend Sub New(rows As List(Of MetaRow))
            Me.rows = rows
        End Sub

        Public ReadOnly Property ControlSource As Object
            Get
                Return Prop("")
            End Get
        End Property

        ''' <summary>
        ''' The defaults given without a row are the strings "0" and "1", and a row's value is also
        ''' text. Access returns GroupOn and GroupInterval as numbers.
        ''' </summary>
        Public ReadOnly Property GroupOn As Object
            Get
                Return Prop("0")
            End Get
        End Property

        Public ReadOnly Property GroupInterval As Object
            Get
                Return Prop("1")
            End Get
        End Property

        Public ReadOnly Property GroupHeader As Object
            Get
                Return Prop(False)
            End Get
        End Property

        Public ReadOnly Property GroupFooter As Object
            Get
                Return Prop(False)
            End Get
        End Property

        ''' <summary>False = ascending, True = descending.</summary>
        Public ReadOnly Property SortOrder As Object
            Get
                Return Prop(False)
            End Get
        End Property

        Private Function Prop(defaultValue As Object, <CallerMemberName> Optional propertyName As String = Nothing) As Object
            Dim r = Store.Find(rows, propertyName)
            Return If(r Is Nothing, defaultValue, r.Value)
        End Function
    End Class

    ''' <summary>The Controls of a form, report or section: Count and Item(i or name), 0-based.</summary>
    Public NotInheritable Class Controls
        Inherits NamedCollection(Of Control)
        Friend Sub New(items As List(Of Control))
            MyBase.New(items, Function(c) c.Name)
        End Sub
    End Class

    ''' <summary>A control: the rows with ItemType 'Control' and its name; a named property with no row reads as "".</summary>
    Public Class Control
        Private ReadOnly rows As List(Of MetaRow)
        Public ReadOnly Property Name As String

        Friend Sub New(db As Store, objectType As String, objectName As String, name As String)
            rows = db.Rows(objectType, objectName, "Control", name)
            Me.Name = name
        End Sub

        ''' <summary>The acControlType number (100 label, 104 command button, 106 check box, 109 text box, 111 combo box, ...).</summary>
        Public ReadOnly Property ControlType As Integer
            Get
                Dim r = Store.Find(rows, "ControlType")
                If r Is Nothing Then Throw New InvalidOperationException("控件 '" & Name & "' 没有 ControlType。")
                Return CInt(r.Value)
            End Get
        End Property

        ''' <summary>The section the control sits in: its Section property, 0 without one.</summary>
        Friend ReadOnly Property SectionNumber As Integer
            Get
                Dim r = Store.Find(rows, "Section")
                Return If(r Is Nothing, 0, CInt(r.Value))
            End Get
        End Property

        Public ReadOnly Property Properties(propertyName As Object) As AccessProperty
            Get
                Return Form.PropertyOf(rows, CStr(propertyName))
            End Get
        End Property

        ''' <summary>
        ''' Control properties are read-only here too, and a property with no row reads as "". Any
        ''' of these names can be read on any control type. Access raises an error for a property
        ''' the control's type does not have, such as Caption on a text box, and gives the type's
        ''' default for one that is merely unset.
        ''' </summary>
        Public ReadOnly Property Left As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Top As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Width As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Height As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property HyperlinkAddress As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property HyperlinkSubAddress As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Vertical As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property BackStyle As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property TextAlign As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property LeftMargin As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property RightMargin As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property TopMargin As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property BottomMargin As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Caption As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Visible As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Enabled As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property Picture As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ForeColor As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property FontName As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property FontSize As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property FontWeight As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property FontItalic As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property FontUnderline As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property BackColor As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property BorderWidth As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property BorderStyle As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property BorderColor As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property SpecialEffect As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property StatusBarText As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property TabStop As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property TabIndex As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ControlTipText As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property DefaultValue As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property DecimalPlaces As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ScrollBars As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property CanGrow As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property CanShrink As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property LineSpacing As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property EnterKeyBehavior As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property AllowAutoCorrect As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property AutoTab As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property InputMask As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ControlSource As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property RowSource As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property SourceObject As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ColumnCount As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ColumnHeads As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property ColumnWidths As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property IsHyperlink As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property AfterUpdate As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property BeforeUpdate As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnClick As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnDblClick As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnEnter As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnExit As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnGotFocus As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnKeyDown As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnKeyUp As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnKeyPress As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnLostFocus As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnMouseDown As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnMouseMove As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnMouseUp As Object
            Get
                Return Prop()
            End Get
        End Property

        Public ReadOnly Property OnUpdated As Object
            Get
                Return Prop()
            End Get
        End Property

        Private Function Prop(<CallerMemberName> Optional propertyName As String = Nothing) As Object
            Return Form.ValueOf(rows, propertyName)
        End Function
    End Class

End Namespace
