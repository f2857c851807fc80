/*
 * Shows the main window's title and the assembly version in a fixed dialog. The dialog closes when
 * OK is clicked or Enter is pressed, since OK is also the accept button.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace HPIArchiver
{
    /// <summary>
    /// Names the program, as the main window's title gives it, and its version.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class About : Form
    {
    public About()
    {
        InitializeComponent();
        // Runs after InitializeComponent, which creates Label1. It reads the default MainForm
        // instance, so that form's title at the moment of opening appears above the assembly's
        // four-part version.
        Label1.Text = My.MyProject.Forms.MainForm.Text + Environment.NewLine + "Version " + typeof(About).Assembly.GetName().Version.ToString();
    }

    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        Label1 = new Label();
        OK_Button = new Button();
        SuspendLayout();
        // 
        // Label1
        // 
        Label1.Location = new System.Drawing.Point(12, 12);
        Label1.Name = "Label1";
        Label1.Size = new System.Drawing.Size(268, 40);
        // 
        // OK_Button
        // 
        OK_Button.Location = new System.Drawing.Point(205, 60);
        OK_Button.Name = "OK_Button";
        OK_Button.TabIndex = 0;
        OK_Button.Text = "OK";
        // 
        // About
        // 
        AcceptButton = OK_Button;
        ClientSize = new System.Drawing.Size(292, 95);
        Controls.Add(Label1);
        Controls.Add(OK_Button);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "About";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        Text = "About";
        ResumeLayout(false);
    }

    internal Label Label1;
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

    private void OK_Button_Click(object sender, EventArgs e)
    {
        Close();
    }
    }
}
