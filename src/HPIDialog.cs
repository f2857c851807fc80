using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace HPIArchiver
{
    /// <summary>
    /// One archive window. It lists a folder of the archive's tree, which is unpacked below
    /// MainForm.TempDir + RootDirectory; ActiveDir is the folder shown.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class HPIDialog : Form
    {
    public HPIDialog()
    {
        InitializeComponent();
    }

    [DebuggerNonUserCode()]
    protected override void Dispose(bool disposing)
    {
        if (disposing && components is object)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    // Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;

    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        ListView1 = new ListView();
        ImageList1 = new ImageList(components);
        UpButton = new Button();
        SuspendLayout();
        // 
        // ImageList1: a folder (0) and a file (1), blank placeholders
        // 
        ImageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
        ImageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
        // 
        // ListView1
        // 
        ListView1.Dock = DockStyle.Fill;
        ListView1.Name = "ListView1";
        ListView1.SmallImageList = ImageList1;
        ListView1.TabIndex = 1;
        ListView1.View = View.List;
        // 
        // UpButton
        // 
        UpButton.Dock = DockStyle.Top;
        UpButton.Name = "UpButton";
        UpButton.TabIndex = 0;
        UpButton.Text = "Up";
        // 
        // HPIDialog
        // 
        ClientSize = new System.Drawing.Size(400, 300);
        Controls.Add(ListView1);
        Controls.Add(UpButton);
        Name = "HPIDialog";
        Text = "Untitled";
        ResumeLayout(false);
    }

    private ListView _ListView1;

    internal virtual ListView ListView1
    {
        get
        {
            return _ListView1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ListView1 != null)
            {
                _ListView1.DoubleClick -= ListView1_DoubleClick;
            }

            _ListView1 = value;
            if (_ListView1 != null)
            {
                _ListView1.DoubleClick += ListView1_DoubleClick;
            }
        }
    }

    private Button _UpButton;

    internal virtual Button UpButton
    {
        get
        {
            return _UpButton;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_UpButton != null)
            {
                _UpButton.Click -= UpButton_Click;
            }

            _UpButton = value;
            if (_UpButton != null)
            {
                _UpButton.Click += UpButton_Click;
            }
        }
    }

    internal ImageList ImageList1;
    public string RootDirectory;
    public string ActiveDir;
    public bool Saved = true;

    /// <summary>
    /// Makes Dir, below TempDir, the folder shown and lists its folders, then its files.
    /// </summary>
    public void GotoDir(string Dir)
    {
        string TempDir = My.MyProject.Forms.MainForm.TempDir;
        ActiveDir = Dir;
        ListView1.Items.Clear();
        foreach (string D in My.MyProject.Computer.FileSystem.GetDirectories(TempDir + Dir))
        {
            ListView1.Items.Add(My.MyProject.Computer.FileSystem.GetName(D), 0);
        }

        foreach (string F in My.MyProject.Computer.FileSystem.GetFiles(TempDir + Dir))
        {
            ListView1.Items.Add(My.MyProject.Computer.FileSystem.GetName(F), 1);
        }
    }

    /// <summary>
    /// Lists the current folder again.
    /// </summary>
    public new void Refresh()
    {
        GotoDir(ActiveDir);
    }

    /// <summary>
    /// Repacks the archive to the file the window came from or was last saved to (its title). A
    /// window with no file yet goes through Save As.
    /// </summary>
    public void Save()
    {
        if (!My.MyProject.Computer.FileSystem.FileExists(Text))
        {
            My.MyProject.Forms.MainForm.SaveAs();
        }
        else if (Declarations.PackHPI(Text, My.MyProject.Forms.MainForm.TempDir + RootDirectory))
        {
            Saved = true;
        }
    }

    private void ListView1_DoubleClick(object sender, EventArgs e)
    {
        if (ListView1.FocusedItem != null && ListView1.FocusedItem.ImageIndex == 0)
        {
            GotoDir(ActiveDir + "\\" + ListView1.FocusedItem.Text);
        }
    }

    private void UpButton_Click(object sender, EventArgs e)
    {
        // The archive's root has no parent to go to.
        if (ActiveDir != RootDirectory)
        {
            GotoDir(ActiveDir.Substring(0, ActiveDir.LastIndexOf("\\")));
        }
    }
    }
}
