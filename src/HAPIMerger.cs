/*
 * Collects archive paths in a list and, on merge, asks for a target file. It unpacks each listed
 * archive through Declarations into one folder under the main window's temporary folder, then
 * packs that folder into the target. The Add and Merge buttons are hooked through property
 * setters, which move the Click handler whenever InitializeComponent assigns a new button. The
 * target is packed only after every listed archive has opened and been unpacked.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace HPIArchiver
{
    /// <summary>
    /// Merges several archives into one new archive.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class HAPIMerger : Form
    {
    public HAPIMerger()
    {
        InitializeComponent();
    }

    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        ListBox1 = new ListBox();
        Add_Button = new Button();
        Merge_Button = new Button();
        SuspendLayout();
        // 
        // ListBox1
        // 
        ListBox1.Location = new System.Drawing.Point(12, 12);
        ListBox1.Name = "ListBox1";
        ListBox1.Size = new System.Drawing.Size(360, 160);
        ListBox1.TabIndex = 0;
        // 
        // Add_Button
        // 
        Add_Button.Location = new System.Drawing.Point(216, 184);
        Add_Button.Name = "Add_Button";
        Add_Button.TabIndex = 1;
        Add_Button.Text = "Add...";
        // 
        // Merge_Button
        // 
        Merge_Button.Location = new System.Drawing.Point(297, 184);
        Merge_Button.Name = "Merge_Button";
        Merge_Button.TabIndex = 2;
        Merge_Button.Text = "Merge...";
        // 
        // HAPIMerger
        // 
        ClientSize = new System.Drawing.Size(384, 219);
        Controls.Add(ListBox1);
        Controls.Add(Add_Button);
        Controls.Add(Merge_Button);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        Name = "HAPIMerger";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "HAPI Merger";
        ResumeLayout(false);
    }

    internal ListBox ListBox1;
    private Button _Add_Button;

    internal virtual Button Add_Button
    {
        get
        {
            return _Add_Button;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Add_Button != null)
            {
                _Add_Button.Click -= Add_Button_Click;
            }

            _Add_Button = value;
            if (_Add_Button != null)
            {
                _Add_Button.Click += Add_Button_Click;
            }
        }
    }

    private Button _Merge_Button;

    internal virtual Button Merge_Button
    {
        get
        {
            return _Merge_Button;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Merge_Button != null)
            {
                _Merge_Button.Click -= Merge_Button_Click;
            }

            _Merge_Button = value;
            if (_Merge_Button != null)
            {
                _Merge_Button.Click += Merge_Button_Click;
            }
        }
    }

    private void Add_Button_Click(object sender, EventArgs e)
    {
        var OpenDialog = new OpenFileDialog();
        OpenDialog.Filter = "HAPI Archives|*.hpi; *.ufo; *.gp?";
        OpenDialog.Multiselect = true;
        if (OpenDialog.ShowDialog() == DialogResult.OK)
        {
            // Appends every picked path in picking order, which is also the merge order. A path
            // already listed is added again, and a cancelled dialog adds nothing.
            ListBox1.Items.AddRange(OpenDialog.FileNames);
        }
    }

    /// <summary>
    /// Unpacks every listed archive, in order, into one fresh folder, so that where two hold the
    /// same path the later one wins, and packs that folder into the chosen file.
    /// </summary>
    private void Merge_Button_Click(object sender, EventArgs e)
    {
        var SaveDialog = new SaveFileDialog();
        SaveDialog.Filter = "HAPI Files|*.hpi; *.ufo; *.gp?|All Files|*.*";
        if (SaveDialog.ShowDialog() != DialogResult.OK)
        {
            return;
        }

        // The two parts are joined by plain concatenation; no separator is added here.
        string sDir = My.MyProject.Forms.MainForm.TempDir + Declarations.NewTempDir();
        foreach (string FileName in ListBox1.Items)
        {
            int HPIHandle = Declarations.OpenHPI(FileName);
            // A handle of 0 marks a file that did not open: the loop stops, PackHPI is never
            // called and the form stays open.
            if (HPIHandle == 0)
            {
                return;
            }

            Declarations.Unpack(HPIHandle, sDir);
        }

        // With an empty list the loop is skipped and the folder is packed as it is; the form
        // closes only when PackHPI reports success.
        if (Declarations.PackHPI(SaveDialog.FileName, sDir))
        {
            Close();
        }
    }
    }
}
