/*
 * Modal name prompt whose buttons carry their DialogResult, so ShowDialog returns without any
 * click handler. Callers read the entered text from TextBox1, which this form never checks or
 * trims.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace HPIArchiver
{
    /// <summary>
    /// Asks for the name of a new or renamed file or folder. OK answers DialogResult.OK, Cancel
    /// DialogResult.Cancel.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class DirLabel : Form
    {
    public DirLabel()
    {
        InitializeComponent();
    }

    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        Label1 = new Label();
        TextBox1 = new TextBox();
        OK_Button = new Button();
        Cancel_Button = new Button();
        SuspendLayout();
        // 
        // Label1
        // 
        Label1.AutoSize = true;
        Label1.Location = new System.Drawing.Point(12, 15);
        Label1.Name = "Label1";
        Label1.Text = "Name:";
        // 
        // TextBox1
        // 
        TextBox1.Location = new System.Drawing.Point(60, 12);
        TextBox1.Name = "TextBox1";
        TextBox1.Size = new System.Drawing.Size(220, 20);
        TextBox1.TabIndex = 0;
        // 
        // OK_Button
        // 
        OK_Button.DialogResult = DialogResult.OK;
        OK_Button.Location = new System.Drawing.Point(124, 44);
        OK_Button.Name = "OK_Button";
        OK_Button.TabIndex = 1;
        OK_Button.Text = "OK";
        // 
        // Cancel_Button
        // 
        Cancel_Button.DialogResult = DialogResult.Cancel;
        Cancel_Button.Location = new System.Drawing.Point(205, 44);
        Cancel_Button.Name = "Cancel_Button";
        Cancel_Button.TabIndex = 2;
        Cancel_Button.Text = "Cancel";
        // 
        // DirLabel
        // 
        AcceptButton = OK_Button;
        CancelButton = Cancel_Button;
        ClientSize = new System.Drawing.Size(292, 79);
        Controls.Add(Label1);
        Controls.Add(TextBox1);
        Controls.Add(OK_Button);
        Controls.Add(Cancel_Button);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "DirLabel";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "New Directory";
        ResumeLayout(false);
        PerformLayout();
    }

    internal Label Label1;
    internal TextBox TextBox1;
    internal Button OK_Button;
    internal Button Cancel_Button;
    }
}
