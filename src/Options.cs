/*
 * Shows one check box per archive extension, each box's text being the extension name handed to
 * Extension, and sets each box from that extension's current registration. OK applies every box,
 * registering or unregistering it, and hands the checked set to the main window. Cancel only
 * closes, so the registry keeps its earlier state and the next opening reads that state back.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace HPIArchiver
{
    /// <summary>
    /// Lets the user choose which archive extensions the shell opens with this program.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class Options : Form
    {
    public Options()
    {
        InitializeComponent();
        // Must follow InitializeComponent, which creates the boxes. The array order, .hpi then
        // .ufo then .gp3, is also the order of MainForm.RegisteredExtensions.
        ExtensionBoxes = new[] { CheckBox1, CheckBox2, CheckBox3 };
        foreach (var Box in ExtensionBoxes)
        {
            // Changing a box's Text changes which extension that box reads and writes.
            Box.Checked = new Extension(Box.Text).Registered;
        }
    }

    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        GroupBox1 = new GroupBox();
        CheckBox1 = new CheckBox();
        CheckBox2 = new CheckBox();
        CheckBox3 = new CheckBox();
        OK_Button = new Button();
        Cancel_Button = new Button();
        GroupBox1.SuspendLayout();
        SuspendLayout();
        // 
        // GroupBox1
        // 
        GroupBox1.Controls.Add(CheckBox1);
        GroupBox1.Controls.Add(CheckBox2);
        GroupBox1.Controls.Add(CheckBox3);
        GroupBox1.Location = new System.Drawing.Point(12, 12);
        GroupBox1.Name = "GroupBox1";
        GroupBox1.Size = new System.Drawing.Size(268, 100);
        GroupBox1.Text = "Open these archives from the shell";
        // 
        // CheckBox1
        // 
        CheckBox1.Location = new System.Drawing.Point(12, 20);
        CheckBox1.Name = "CheckBox1";
        CheckBox1.TabIndex = 0;
        CheckBox1.Text = ".hpi";
        // 
        // CheckBox2
        // 
        CheckBox2.Location = new System.Drawing.Point(12, 45);
        CheckBox2.Name = "CheckBox2";
        CheckBox2.TabIndex = 1;
        CheckBox2.Text = ".ufo";
        // 
        // CheckBox3
        // 
        CheckBox3.Location = new System.Drawing.Point(12, 70);
        CheckBox3.Name = "CheckBox3";
        CheckBox3.TabIndex = 2;
        CheckBox3.Text = ".gp3";
        // 
        // OK_Button
        // 
        OK_Button.Location = new System.Drawing.Point(124, 124);
        OK_Button.Name = "OK_Button";
        OK_Button.TabIndex = 3;
        OK_Button.Text = "OK";
        // 
        // Cancel_Button
        // 
        Cancel_Button.Location = new System.Drawing.Point(205, 124);
        Cancel_Button.Name = "Cancel_Button";
        Cancel_Button.TabIndex = 4;
        Cancel_Button.Text = "Cancel";
        // 
        // Options
        // 
        AcceptButton = OK_Button;
        CancelButton = Cancel_Button;
        ClientSize = new System.Drawing.Size(292, 159);
        Controls.Add(GroupBox1);
        Controls.Add(OK_Button);
        Controls.Add(Cancel_Button);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "Options";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Options";
        GroupBox1.ResumeLayout(false);
        ResumeLayout(false);
    }

    internal GroupBox GroupBox1;
    internal CheckBox CheckBox1;
    internal CheckBox CheckBox2;
    internal CheckBox CheckBox3;
    private readonly CheckBox[] ExtensionBoxes;
    private Button _OK_Button;

    internal virtual Button OK_Button
    {
        get
        {
            return _OK_Button;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_OK_Button != null)
            {
                _OK_Button.Click -= OK_Button_Click;
            }

            _OK_Button = value;
            if (_OK_Button != null)
            {
                _OK_Button.Click += OK_Button_Click;
            }
        }
    }

    private Button _Cancel_Button;

    internal virtual Button Cancel_Button
    {
        get
        {
            return _Cancel_Button;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Cancel_Button != null)
            {
                _Cancel_Button.Click -= Cancel_Button_Click;
            }

            _Cancel_Button = value;
            if (_Cancel_Button != null)
            {
                _Cancel_Button.Click += Cancel_Button_Click;
            }
        }
    }

    /// <summary>
    /// Registers each checked extension, removes the registration of each unchecked one, and keeps
    /// the checked ones in MainForm.RegisteredExtensions.
    /// </summary>
    private void OK_Button_Click(object sender, EventArgs e)
    {
        // Every box is written: unchecked boxes call Unregister even when the extension was not
        // registered when the dialog opened.
        foreach (var Box in ExtensionBoxes)
        {
            if (Box.Checked)
            {
                new Extension(Box.Text).Register();
            }
            else
            {
                new Extension(Box.Text).Unregister();
            }
        }

        // Builds new Extension objects for the checked boxes, in box order: unchecking .ufo of
        // three leaves .hpi and .gp3.
        My.MyProject.Forms.MainForm.RegisteredExtensions = ExtensionBoxes.Where(Box => Box.Checked).Select(Box => new Extension(Box.Text)).ToArray();
        Close();
    }

    private void Cancel_Button_Click(object sender, EventArgs e)
    {
        Close();
    }
    }
}
