/*
 * Hosts an MDI window in which each child, an HPIDialog, shows one archive whose contents are
 * handled as ordinary files under TempDir; the child supplies ActiveDir and RootDirectory, and
 * every edit builds its path as TempDir + ActiveDir + "\\" + name. Menu items and toolbar buttons
 * route to a small set of methods that create, copy, rename or delete entries on disk, then
 * refresh the child and clear its Saved flag. SaveAs packs the child's whole tree into a new
 * archive through HPIUtil and Declarations.PackThemFiles. Archives are opened through
 * Declarations.Load from the Open dialog, from the command line at startup, or from a shell
 * hand-off file that the Watcher timer polls. Several methods turn Watcher off while their modal
 * dialogs are up and turn it back on before returning, and closing the form turns it off for the
 * rest of the run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace HPIArchiver
{
    /// <summary>
    /// MDI container form whose designer-built menu and toolbar drive the archive editing methods
    /// further down. Each control lives behind a property whose setter wires its Click or Tick
    /// handler, so the event hookup happens inside InitializeComponent as each control is assigned.
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class MainForm : Form
    {
    /// <summary>
    /// The form events are subscribed before InitializeComponent runs. TempDir is set first as
    /// well, although nothing in InitializeComponent reads it.
    /// </summary>
    public MainForm()
    {
        base.Leave += MainForm_Leave;
        base.Load += MainForm_Load;
        base.FormClosing += MainForm_FormClosing;
        // Root of the working tree. ActiveDir and RootDirectory from the child are appended to it
        // with no separator added, so for a valid path they must begin with a backslash: an
        // ActiveDir of "\\maps" gives "C:\\WINDOWS\\Temp\\HPIArchiverTemp\\maps".
        TempDir = "C:\\WINDOWS\\Temp\\HPIArchiverTemp";
        InitializeComponent();
    }

    [DebuggerNonUserCode()]
    protected override void Dispose(bool disposing)
    {
        // components owns the Watcher timer, because the timer is built as new Timer(components),
        // so disposing the container also disposes the timer.
        if (disposing && components is object)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    // Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;

    // NOTE: The following procedure is required by the Windows Form Designer
    // It can be modified using the Windows Form Designer.  
    // Do not modify it using the code editor.
    [DebuggerStepThrough()]
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        MenuStrip1 = new MenuStrip();
        FileToolStripMenuItem = new ToolStripMenuItem();
        NewToolStripMenuItem = new ToolStripMenuItem();
        OpenToolStripMenuItem = new ToolStripMenuItem();
        ToolStripSeparator1 = new ToolStripSeparator();
        SaveToolStripMenuItem = new ToolStripMenuItem();
        SaveAsToolStripMenuItem = new ToolStripMenuItem();
        CloseToolStripMenuItem = new ToolStripMenuItem();
        ToolStripSeparator2 = new ToolStripSeparator();
        ExitToolStripMenuItem = new ToolStripMenuItem();
        ArchiveToolStripMenuItem = new ToolStripMenuItem();
        AddFileToolStripMenuItem = new ToolStripMenuItem();
        AddExistingDirectoryToolStripMenuItem = new ToolStripMenuItem();
        AddDirectoryToolStripMenuItem = new ToolStripMenuItem();
        RenameToolStripMenuItem = new ToolStripMenuItem();
        RemoveSelectedToolStripMenuItem = new ToolStripMenuItem();
        ToolsToolStripMenuItem = new ToolStripMenuItem();
        OptionsToolStripMenuItem = new ToolStripMenuItem();
        WindowsToolStripMenuItem = new ToolStripMenuItem();
        NewWindowToolStripMenuItem = new ToolStripMenuItem();
        ToolStripSeparator5 = new ToolStripSeparator();
        CascadeToolStripMenuItem = new ToolStripMenuItem();
        TileVerticalToolStripMenuItem = new ToolStripMenuItem();
        TileHorizontalToolStripMenuItem = new ToolStripMenuItem();
        IconsToolStripMenuItem = new ToolStripMenuItem();
        ToolStripSeparator6 = new ToolStripSeparator();
        HelpToolStripMenuItem = new ToolStripMenuItem();
        AboutToolStripMenuItem = new ToolStripMenuItem();
        ToolStrip1 = new ToolStrip();
        ToolStripButton1 = new ToolStripButton();
        ToolStripButton2 = new ToolStripButton();
        ToolStripSeparator7 = new ToolStripSeparator();
        ToolStripButton3 = new ToolStripButton();
        ToolStripButton4 = new ToolStripButton();
        ToolStripSeparator8 = new ToolStripSeparator();
        ToolStripButton6 = new ToolStripButton();
        ToolStripButton5 = new ToolStripButton();
        ToolStripButton7 = new ToolStripButton();
        ToolStripButton11 = new ToolStripButton();
        ToolStripButton8 = new ToolStripButton();
        ToolStripSeparator9 = new ToolStripSeparator();
        ToolStripButton9 = new ToolStripButton();
        ToolStripButton10 = new ToolStripButton();
        StatusStrip1 = new StatusStrip();
        ComDlgOpen = new OpenFileDialog();
        ComDlgSave = new SaveFileDialog();
        Watcher = new Timer(components);
        MenuStrip1.SuspendLayout();
        ToolStrip1.SuspendLayout();
        SuspendLayout();
        // 
        // MenuStrip1
        // 
        MenuStrip1.Items.AddRange(new ToolStripItem[] { FileToolStripMenuItem, ArchiveToolStripMenuItem, ToolsToolStripMenuItem, WindowsToolStripMenuItem, HelpToolStripMenuItem });
        MenuStrip1.Location = new System.Drawing.Point(0, 0);
        MenuStrip1.MdiWindowListItem = WindowsToolStripMenuItem;
        MenuStrip1.Name = "MenuStrip1";
        MenuStrip1.Size = new System.Drawing.Size(500, 24);
        MenuStrip1.TabIndex = 0;
        MenuStrip1.Text = "MenuStrip1";
        // 
        // FileToolStripMenuItem
        // 
        FileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { NewToolStripMenuItem, OpenToolStripMenuItem, ToolStripSeparator1, SaveToolStripMenuItem, SaveAsToolStripMenuItem, CloseToolStripMenuItem, ToolStripSeparator2, ExitToolStripMenuItem });
        FileToolStripMenuItem.Name = "FileToolStripMenuItem";
        FileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
        FileToolStripMenuItem.Text = "File";
        // 
        // NewToolStripMenuItem
        // 
        NewToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("NewToolStripMenuItem.Image");
        NewToolStripMenuItem.Name = "NewToolStripMenuItem";
        NewToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        NewToolStripMenuItem.Text = "New";
        // 
        // OpenToolStripMenuItem
        // 
        OpenToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("OpenToolStripMenuItem.Image");
        OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
        OpenToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
        OpenToolStripMenuItem.Text = "Open";
        // 
        // ToolStripSeparator1
        // 
        ToolStripSeparator1.Name = "ToolStripSeparator1";
        ToolStripSeparator1.Size = new System.Drawing.Size(133, 6);
        // 
        // SaveToolStripMenuItem
        // 
        SaveToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("SaveToolStripMenuItem.Image");
        SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
        SaveToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        SaveToolStripMenuItem.Text = "Save";
        // 
        // SaveAsToolStripMenuItem
        // 
        SaveAsToolStripMenuItem.Name = "SaveAsToolStripMenuItem";
        SaveAsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        SaveAsToolStripMenuItem.Text = "Save As...";
        // 
        // CloseToolStripMenuItem
        // 
        CloseToolStripMenuItem.Name = "CloseToolStripMenuItem";
        CloseToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        CloseToolStripMenuItem.Text = "Close";
        // 
        // ToolStripSeparator2
        // 
        ToolStripSeparator2.Name = "ToolStripSeparator2";
        ToolStripSeparator2.Size = new System.Drawing.Size(133, 6);
        // 
        // ExitToolStripMenuItem
        // 
        ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
        ExitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        ExitToolStripMenuItem.Text = "Exit";
        // 
        // ArchiveToolStripMenuItem
        // 
        ArchiveToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { AddFileToolStripMenuItem, AddExistingDirectoryToolStripMenuItem, AddDirectoryToolStripMenuItem, RenameToolStripMenuItem, RemoveSelectedToolStripMenuItem });
        ArchiveToolStripMenuItem.Name = "ArchiveToolStripMenuItem";
        ArchiveToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
        ArchiveToolStripMenuItem.Text = "Archive";
        // 
        // AddFileToolStripMenuItem
        // 
        AddFileToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("AddFileToolStripMenuItem.Image");
        AddFileToolStripMenuItem.Name = "AddFileToolStripMenuItem";
        AddFileToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
        AddFileToolStripMenuItem.Text = "Add File(s)";
        // 
        // AddExistingDirectoryToolStripMenuItem
        // 
        AddExistingDirectoryToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("AddExistingDirectoryToolStripMenuItem.Image");
        AddExistingDirectoryToolStripMenuItem.Name = "AddExistingDirectoryToolStripMenuItem";
        AddExistingDirectoryToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
        AddExistingDirectoryToolStripMenuItem.Text = "Add Existing Directory";
        // 
        // AddDirectoryToolStripMenuItem
        // 
        AddDirectoryToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("AddDirectoryToolStripMenuItem.Image");
        AddDirectoryToolStripMenuItem.Name = "AddDirectoryToolStripMenuItem";
        AddDirectoryToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
        AddDirectoryToolStripMenuItem.Text = "Add New Directory";
        // 
        // RenameToolStripMenuItem
        // 
        RenameToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("RenameToolStripMenuItem.Image");
        RenameToolStripMenuItem.Name = "RenameToolStripMenuItem";
        RenameToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
        RenameToolStripMenuItem.Text = "Rename";
        // 
        // RemoveSelectedToolStripMenuItem
        // 
        RemoveSelectedToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("RemoveSelectedToolStripMenuItem.Image");
        RemoveSelectedToolStripMenuItem.Name = "RemoveSelectedToolStripMenuItem";
        RemoveSelectedToolStripMenuItem.Size = new System.Drawing.Size(191, 22);
        RemoveSelectedToolStripMenuItem.Text = "Remove Selected";
        // 
        // ToolsToolStripMenuItem
        // 
        ToolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { OptionsToolStripMenuItem });
        ToolsToolStripMenuItem.Name = "ToolsToolStripMenuItem";
        ToolsToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
        ToolsToolStripMenuItem.Text = "Tools";
        // 
        // OptionsToolStripMenuItem
        // 
        OptionsToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("OptionsToolStripMenuItem.Image");
        OptionsToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
        OptionsToolStripMenuItem.Name = "OptionsToolStripMenuItem";
        OptionsToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
        OptionsToolStripMenuItem.Text = "Options...";
        // 
        // WindowsToolStripMenuItem
        // 
        WindowsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { NewWindowToolStripMenuItem, ToolStripSeparator5, CascadeToolStripMenuItem, TileVerticalToolStripMenuItem, TileHorizontalToolStripMenuItem, IconsToolStripMenuItem, ToolStripSeparator6 });
        WindowsToolStripMenuItem.Name = "WindowsToolStripMenuItem";
        WindowsToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
        WindowsToolStripMenuItem.Text = "Window";
        // 
        // NewWindowToolStripMenuItem
        // 
        NewWindowToolStripMenuItem.Name = "NewWindowToolStripMenuItem";
        NewWindowToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
        NewWindowToolStripMenuItem.Text = "New Window...";
        // 
        // ToolStripSeparator5
        // 
        ToolStripSeparator5.Name = "ToolStripSeparator5";
        ToolStripSeparator5.Size = new System.Drawing.Size(156, 6);
        // 
        // CascadeToolStripMenuItem
        // 
        CascadeToolStripMenuItem.Name = "CascadeToolStripMenuItem";
        CascadeToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
        CascadeToolStripMenuItem.Text = "Cascade";
        // 
        // TileVerticalToolStripMenuItem
        // 
        TileVerticalToolStripMenuItem.Name = "TileVerticalToolStripMenuItem";
        TileVerticalToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
        TileVerticalToolStripMenuItem.Text = "Tile Vertical";
        // 
        // TileHorizontalToolStripMenuItem
        // 
        TileHorizontalToolStripMenuItem.Name = "TileHorizontalToolStripMenuItem";
        TileHorizontalToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
        TileHorizontalToolStripMenuItem.Text = "Tile Horizontal";
        // 
        // IconsToolStripMenuItem
        // 
        IconsToolStripMenuItem.Name = "IconsToolStripMenuItem";
        IconsToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
        IconsToolStripMenuItem.Text = "Arrange Icons";
        // 
        // ToolStripSeparator6
        // 
        ToolStripSeparator6.Name = "ToolStripSeparator6";
        ToolStripSeparator6.Size = new System.Drawing.Size(156, 6);
        // 
        // HelpToolStripMenuItem
        // 
        HelpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { AboutToolStripMenuItem });
        HelpToolStripMenuItem.Name = "HelpToolStripMenuItem";
        HelpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
        HelpToolStripMenuItem.Text = "Help";
        // 
        // AboutToolStripMenuItem
        // 
        AboutToolStripMenuItem.Image = (System.Drawing.Image)resources.GetObject("AboutToolStripMenuItem.Image");
        AboutToolStripMenuItem.ImageTransparentColor = System.Drawing.Color.White;
        AboutToolStripMenuItem.Name = "AboutToolStripMenuItem";
        AboutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        AboutToolStripMenuItem.Text = "About";
        // 
        // ToolStrip1
        // 
        ToolStrip1.Items.AddRange(new ToolStripItem[] { ToolStripButton1, ToolStripButton2, ToolStripSeparator7, ToolStripButton3, ToolStripButton4, ToolStripSeparator8, ToolStripButton6, ToolStripButton5, ToolStripButton7, ToolStripButton11, ToolStripButton8, ToolStripSeparator9, ToolStripButton9, ToolStripButton10 });
        ToolStrip1.Location = new System.Drawing.Point(0, 24);
        ToolStrip1.Name = "ToolStrip1";
        ToolStrip1.Size = new System.Drawing.Size(500, 25);
        ToolStrip1.TabIndex = 1;
        ToolStrip1.Text = "ToolStrip1";
        // 
        // ToolStripButton1
        // 
        ToolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton1.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton1.Image");
        ToolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton1.Name = "ToolStripButton1";
        ToolStripButton1.Size = new System.Drawing.Size(23, 22);
        ToolStripButton1.Text = "New";
        // 
        // ToolStripButton2
        // 
        ToolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton2.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton2.Image");
        ToolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton2.Name = "ToolStripButton2";
        ToolStripButton2.Size = new System.Drawing.Size(23, 22);
        ToolStripButton2.Text = "Open";
        // 
        // ToolStripSeparator7
        // 
        ToolStripSeparator7.Name = "ToolStripSeparator7";
        ToolStripSeparator7.Size = new System.Drawing.Size(6, 25);
        // 
        // ToolStripButton3
        // 
        ToolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton3.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton3.Image");
        ToolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton3.Name = "ToolStripButton3";
        ToolStripButton3.Size = new System.Drawing.Size(23, 22);
        ToolStripButton3.Text = "Save";
        // 
        // ToolStripButton4
        // 
        ToolStripButton4.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton4.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton4.Image");
        ToolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton4.Name = "ToolStripButton4";
        ToolStripButton4.Size = new System.Drawing.Size(23, 22);
        ToolStripButton4.Text = "Save As...";
        // 
        // ToolStripSeparator8
        // 
        ToolStripSeparator8.Name = "ToolStripSeparator8";
        ToolStripSeparator8.Size = new System.Drawing.Size(6, 25);
        // 
        // ToolStripButton6
        // 
        ToolStripButton6.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton6.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton6.Image");
        ToolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton6.Name = "ToolStripButton6";
        ToolStripButton6.Size = new System.Drawing.Size(23, 22);
        ToolStripButton6.Text = "Add New Directory";
        // 
        // ToolStripButton5
        // 
        ToolStripButton5.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton5.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton5.Image");
        ToolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton5.Name = "ToolStripButton5";
        ToolStripButton5.Size = new System.Drawing.Size(23, 22);
        ToolStripButton5.Text = "Add Existing Directory";
        // 
        // ToolStripButton7
        // 
        ToolStripButton7.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton7.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton7.Image");
        ToolStripButton7.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton7.Name = "ToolStripButton7";
        ToolStripButton7.Size = new System.Drawing.Size(23, 22);
        ToolStripButton7.Text = "Add File(s)";
        // 
        // ToolStripButton11
        // 
        ToolStripButton11.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton11.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton11.Image");
        ToolStripButton11.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton11.Name = "ToolStripButton11";
        ToolStripButton11.Size = new System.Drawing.Size(23, 22);
        ToolStripButton11.Text = "Rename";
        // 
        // ToolStripButton8
        // 
        ToolStripButton8.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton8.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton8.Image");
        ToolStripButton8.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton8.Name = "ToolStripButton8";
        ToolStripButton8.Size = new System.Drawing.Size(23, 22);
        ToolStripButton8.Text = "Remove Selected";
        // 
        // ToolStripSeparator9
        // 
        ToolStripSeparator9.Name = "ToolStripSeparator9";
        ToolStripSeparator9.Size = new System.Drawing.Size(6, 25);
        // 
        // ToolStripButton9
        // 
        ToolStripButton9.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton9.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton9.Image");
        ToolStripButton9.ImageTransparentColor = System.Drawing.Color.Magenta;
        ToolStripButton9.Name = "ToolStripButton9";
        ToolStripButton9.Size = new System.Drawing.Size(23, 22);
        ToolStripButton9.Text = "HAPI Merger";
        // 
        // ToolStripButton10
        // 
        ToolStripButton10.DisplayStyle = ToolStripItemDisplayStyle.Image;
        ToolStripButton10.Image = (System.Drawing.Image)resources.GetObject("ToolStripButton10.Image");
        ToolStripButton10.ImageTransparentColor = System.Drawing.Color.White;
        ToolStripButton10.Name = "ToolStripButton10";
        ToolStripButton10.Size = new System.Drawing.Size(23, 22);
        ToolStripButton10.Text = "About";
        // 
        // StatusStrip1
        // 
        StatusStrip1.Location = new System.Drawing.Point(0, 322);
        StatusStrip1.Name = "StatusStrip1";
        StatusStrip1.Size = new System.Drawing.Size(500, 22);
        StatusStrip1.TabIndex = 2;
        StatusStrip1.Text = "StatusStrip1";
        // 
        // MainForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(500, 344);
        Controls.Add(StatusStrip1);
        Controls.Add(ToolStrip1);
        Controls.Add(MenuStrip1);
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        IsMdiContainer = true;
        MainMenuStrip = MenuStrip1;
        Name = "MainForm";
        Text = "HPI Archiver beta";
        WindowState = FormWindowState.Maximized;
        MenuStrip1.ResumeLayout(false);
        MenuStrip1.PerformLayout();
        ToolStrip1.ResumeLayout(false);
        ToolStrip1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    /// <summary>
    /// Backing field for the designer property below. The other controls follow the same pattern.
    /// </summary>
    private MenuStrip _MenuStrip1;

    /// <summary>
    /// Plain designer property. The Synchronized attribute makes the setter lock on the form
    /// instance while it stores the new reference.
    /// </summary>
    internal virtual MenuStrip MenuStrip1
    {
        get
        {
            return _MenuStrip1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _MenuStrip1 = value;
        }
    }

    private ToolStripMenuItem _FileToolStripMenuItem;

    internal virtual ToolStripMenuItem FileToolStripMenuItem
    {
        get
        {
            return _FileToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _FileToolStripMenuItem = value;
        }
    }

    private ToolStripMenuItem _NewToolStripMenuItem;

    internal virtual ToolStripMenuItem NewToolStripMenuItem
    {
        get
        {
            return _NewToolStripMenuItem;
        }
        // Handler swap used by every event-carrying control property: the handler is unhooked from
        // the old item before the new one is stored and hooked, so replacing an item never leaves
        // the old one firing or attaches the handler twice.
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            // Null on the first assignment from InitializeComponent, so nothing is unhooked then.
            if (_NewToolStripMenuItem != null)
            {
                _NewToolStripMenuItem.Click -= NewToolStripMenuItem_Click;
            }

            _NewToolStripMenuItem = value;
            if (_NewToolStripMenuItem != null)
            {
                _NewToolStripMenuItem.Click += NewToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _OpenToolStripMenuItem;

    internal virtual ToolStripMenuItem OpenToolStripMenuItem
    {
        get
        {
            return _OpenToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_OpenToolStripMenuItem != null)
            {
                _OpenToolStripMenuItem.Click -= OpenToolStripMenuItem_Click;
            }

            _OpenToolStripMenuItem = value;
            if (_OpenToolStripMenuItem != null)
            {
                _OpenToolStripMenuItem.Click += OpenToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripSeparator _ToolStripSeparator1;

    internal virtual ToolStripSeparator ToolStripSeparator1
    {
        get
        {
            return _ToolStripSeparator1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStripSeparator1 = value;
        }
    }

    private ToolStripMenuItem _SaveToolStripMenuItem;

    internal virtual ToolStripMenuItem SaveToolStripMenuItem
    {
        get
        {
            return _SaveToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_SaveToolStripMenuItem != null)
            {
                _SaveToolStripMenuItem.Click -= SaveToolStripMenuItem_Click;
            }

            _SaveToolStripMenuItem = value;
            if (_SaveToolStripMenuItem != null)
            {
                _SaveToolStripMenuItem.Click += SaveToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _SaveAsToolStripMenuItem;

    internal virtual ToolStripMenuItem SaveAsToolStripMenuItem
    {
        get
        {
            return _SaveAsToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_SaveAsToolStripMenuItem != null)
            {
                _SaveAsToolStripMenuItem.Click -= SaveAsToolStripMenuItem_Click;
            }

            _SaveAsToolStripMenuItem = value;
            if (_SaveAsToolStripMenuItem != null)
            {
                _SaveAsToolStripMenuItem.Click += SaveAsToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _CloseToolStripMenuItem;

    internal virtual ToolStripMenuItem CloseToolStripMenuItem
    {
        get
        {
            return _CloseToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_CloseToolStripMenuItem != null)
            {
                _CloseToolStripMenuItem.Click -= CloseToolStripMenuItem_Click;
            }

            _CloseToolStripMenuItem = value;
            if (_CloseToolStripMenuItem != null)
            {
                _CloseToolStripMenuItem.Click += CloseToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripSeparator _ToolStripSeparator2;

    internal virtual ToolStripSeparator ToolStripSeparator2
    {
        get
        {
            return _ToolStripSeparator2;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStripSeparator2 = value;
        }
    }

    private ToolStripMenuItem _ExitToolStripMenuItem;

    internal virtual ToolStripMenuItem ExitToolStripMenuItem
    {
        get
        {
            return _ExitToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ExitToolStripMenuItem != null)
            {
                _ExitToolStripMenuItem.Click -= ExitToolStripMenuItem_Click;
            }

            _ExitToolStripMenuItem = value;
            if (_ExitToolStripMenuItem != null)
            {
                _ExitToolStripMenuItem.Click += ExitToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _ArchiveToolStripMenuItem;

    internal virtual ToolStripMenuItem ArchiveToolStripMenuItem
    {
        get
        {
            return _ArchiveToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ArchiveToolStripMenuItem = value;
        }
    }

    private ToolStripMenuItem _AddFileToolStripMenuItem;

    internal virtual ToolStripMenuItem AddFileToolStripMenuItem
    {
        get
        {
            return _AddFileToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_AddFileToolStripMenuItem != null)
            {
                _AddFileToolStripMenuItem.Click -= AddFileToolStripMenuItem_Click;
            }

            _AddFileToolStripMenuItem = value;
            if (_AddFileToolStripMenuItem != null)
            {
                _AddFileToolStripMenuItem.Click += AddFileToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _AddDirectoryToolStripMenuItem;

    internal virtual ToolStripMenuItem AddDirectoryToolStripMenuItem
    {
        get
        {
            return _AddDirectoryToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_AddDirectoryToolStripMenuItem != null)
            {
                _AddDirectoryToolStripMenuItem.Click -= AddDirectoryToolStripMenuItem_Click;
            }

            _AddDirectoryToolStripMenuItem = value;
            if (_AddDirectoryToolStripMenuItem != null)
            {
                _AddDirectoryToolStripMenuItem.Click += AddDirectoryToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _RemoveSelectedToolStripMenuItem;

    internal virtual ToolStripMenuItem RemoveSelectedToolStripMenuItem
    {
        get
        {
            return _RemoveSelectedToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_RemoveSelectedToolStripMenuItem != null)
            {
                _RemoveSelectedToolStripMenuItem.Click -= RemoveSelectedToolStripMenuItem_Click;
            }

            _RemoveSelectedToolStripMenuItem = value;
            if (_RemoveSelectedToolStripMenuItem != null)
            {
                _RemoveSelectedToolStripMenuItem.Click += RemoveSelectedToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _ToolsToolStripMenuItem;

    internal virtual ToolStripMenuItem ToolsToolStripMenuItem
    {
        get
        {
            return _ToolsToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolsToolStripMenuItem = value;
        }
    }

    private ToolStripMenuItem _OptionsToolStripMenuItem;

    internal virtual ToolStripMenuItem OptionsToolStripMenuItem
    {
        get
        {
            return _OptionsToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_OptionsToolStripMenuItem != null)
            {
                _OptionsToolStripMenuItem.Click -= OptionsToolStripMenuItem_Click;
            }

            _OptionsToolStripMenuItem = value;
            if (_OptionsToolStripMenuItem != null)
            {
                _OptionsToolStripMenuItem.Click += OptionsToolStripMenuItem_Click;
            }
        }
    }

    private ToolStrip _ToolStrip1;

    internal virtual ToolStrip ToolStrip1
    {
        get
        {
            return _ToolStrip1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStrip1 = value;
        }
    }

    private StatusStrip _StatusStrip1;

    internal virtual StatusStrip StatusStrip1
    {
        get
        {
            return _StatusStrip1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _StatusStrip1 = value;
        }
    }

    private ToolStripMenuItem _WindowsToolStripMenuItem;

    internal virtual ToolStripMenuItem WindowsToolStripMenuItem
    {
        get
        {
            return _WindowsToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _WindowsToolStripMenuItem = value;
        }
    }

    private ToolStripMenuItem _NewWindowToolStripMenuItem;

    internal virtual ToolStripMenuItem NewWindowToolStripMenuItem
    {
        get
        {
            return _NewWindowToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_NewWindowToolStripMenuItem != null)
            {
                _NewWindowToolStripMenuItem.Click -= NewWindowToolStripMenuItem_Click;
            }

            _NewWindowToolStripMenuItem = value;
            if (_NewWindowToolStripMenuItem != null)
            {
                _NewWindowToolStripMenuItem.Click += NewWindowToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripSeparator _ToolStripSeparator5;

    internal virtual ToolStripSeparator ToolStripSeparator5
    {
        get
        {
            return _ToolStripSeparator5;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStripSeparator5 = value;
        }
    }

    private ToolStripMenuItem _CascadeToolStripMenuItem;

    internal virtual ToolStripMenuItem CascadeToolStripMenuItem
    {
        get
        {
            return _CascadeToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_CascadeToolStripMenuItem != null)
            {
                _CascadeToolStripMenuItem.Click -= CascadeToolStripMenuItem_Click;
            }

            _CascadeToolStripMenuItem = value;
            if (_CascadeToolStripMenuItem != null)
            {
                _CascadeToolStripMenuItem.Click += CascadeToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _TileVerticalToolStripMenuItem;

    internal virtual ToolStripMenuItem TileVerticalToolStripMenuItem
    {
        get
        {
            return _TileVerticalToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_TileVerticalToolStripMenuItem != null)
            {
                _TileVerticalToolStripMenuItem.Click -= TileVerticalToolStripMenuItem_Click;
            }

            _TileVerticalToolStripMenuItem = value;
            if (_TileVerticalToolStripMenuItem != null)
            {
                _TileVerticalToolStripMenuItem.Click += TileVerticalToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _TileHorizontalToolStripMenuItem;

    internal virtual ToolStripMenuItem TileHorizontalToolStripMenuItem
    {
        get
        {
            return _TileHorizontalToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_TileHorizontalToolStripMenuItem != null)
            {
                _TileHorizontalToolStripMenuItem.Click -= TileHorizontalToolStripMenuItem_Click;
            }

            _TileHorizontalToolStripMenuItem = value;
            if (_TileHorizontalToolStripMenuItem != null)
            {
                _TileHorizontalToolStripMenuItem.Click += TileHorizontalToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripMenuItem _IconsToolStripMenuItem;

    internal virtual ToolStripMenuItem IconsToolStripMenuItem
    {
        get
        {
            return _IconsToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_IconsToolStripMenuItem != null)
            {
                _IconsToolStripMenuItem.Click -= IconsToolStripMenuItem_Click;
            }

            _IconsToolStripMenuItem = value;
            if (_IconsToolStripMenuItem != null)
            {
                _IconsToolStripMenuItem.Click += IconsToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripSeparator _ToolStripSeparator6;

    internal virtual ToolStripSeparator ToolStripSeparator6
    {
        get
        {
            return _ToolStripSeparator6;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStripSeparator6 = value;
        }
    }

    private ToolStripMenuItem _HelpToolStripMenuItem;

    internal virtual ToolStripMenuItem HelpToolStripMenuItem
    {
        get
        {
            return _HelpToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _HelpToolStripMenuItem = value;
        }
    }

    private ToolStripMenuItem _AboutToolStripMenuItem;

    internal virtual ToolStripMenuItem AboutToolStripMenuItem
    {
        get
        {
            return _AboutToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_AboutToolStripMenuItem != null)
            {
                _AboutToolStripMenuItem.Click -= AboutToolStripMenuItem_Click;
            }

            _AboutToolStripMenuItem = value;
            if (_AboutToolStripMenuItem != null)
            {
                _AboutToolStripMenuItem.Click += AboutToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripButton _ToolStripButton1;

    internal virtual ToolStripButton ToolStripButton1
    {
        get
        {
            return _ToolStripButton1;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton1 != null)
            {
                _ToolStripButton1.Click -= ToolStripButton1_Click;
            }

            _ToolStripButton1 = value;
            if (_ToolStripButton1 != null)
            {
                _ToolStripButton1.Click += ToolStripButton1_Click;
            }
        }
    }

    private ToolStripButton _ToolStripButton2;

    internal virtual ToolStripButton ToolStripButton2
    {
        get
        {
            return _ToolStripButton2;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton2 != null)
            {
                _ToolStripButton2.Click -= ToolStripButton2_Click;
            }

            _ToolStripButton2 = value;
            if (_ToolStripButton2 != null)
            {
                _ToolStripButton2.Click += ToolStripButton2_Click;
            }
        }
    }

    private ToolStripSeparator _ToolStripSeparator7;

    internal virtual ToolStripSeparator ToolStripSeparator7
    {
        get
        {
            return _ToolStripSeparator7;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStripSeparator7 = value;
        }
    }

    private ToolStripButton _ToolStripButton3;

    internal virtual ToolStripButton ToolStripButton3
    {
        get
        {
            return _ToolStripButton3;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton3 != null)
            {
                _ToolStripButton3.Click -= ToolStripButton3_Click;
            }

            _ToolStripButton3 = value;
            if (_ToolStripButton3 != null)
            {
                _ToolStripButton3.Click += ToolStripButton3_Click;
            }
        }
    }

    private ToolStripButton _ToolStripButton4;

    internal virtual ToolStripButton ToolStripButton4
    {
        get
        {
            return _ToolStripButton4;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton4 != null)
            {
                _ToolStripButton4.Click -= ToolStripButton4_Click;
            }

            _ToolStripButton4 = value;
            if (_ToolStripButton4 != null)
            {
                _ToolStripButton4.Click += ToolStripButton4_Click;
            }
        }
    }

    private ToolStripSeparator _ToolStripSeparator8;

    internal virtual ToolStripSeparator ToolStripSeparator8
    {
        get
        {
            return _ToolStripSeparator8;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStripSeparator8 = value;
        }
    }

    private ToolStripButton _ToolStripButton6;

    internal virtual ToolStripButton ToolStripButton6
    {
        get
        {
            return _ToolStripButton6;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton6 != null)
            {
                _ToolStripButton6.Click -= ToolStripButton6_Click;
            }

            _ToolStripButton6 = value;
            if (_ToolStripButton6 != null)
            {
                _ToolStripButton6.Click += ToolStripButton6_Click;
            }
        }
    }

    private ToolStripButton _ToolStripButton7;

    internal virtual ToolStripButton ToolStripButton7
    {
        get
        {
            return _ToolStripButton7;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton7 != null)
            {
                _ToolStripButton7.Click -= ToolStripButton7_Click;
            }

            _ToolStripButton7 = value;
            if (_ToolStripButton7 != null)
            {
                _ToolStripButton7.Click += ToolStripButton7_Click;
            }
        }
    }

    private ToolStripButton _ToolStripButton8;

    internal virtual ToolStripButton ToolStripButton8
    {
        get
        {
            return _ToolStripButton8;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton8 != null)
            {
                _ToolStripButton8.Click -= ToolStripButton8_Click;
            }

            _ToolStripButton8 = value;
            if (_ToolStripButton8 != null)
            {
                _ToolStripButton8.Click += ToolStripButton8_Click;
            }
        }
    }

    private ToolStripSeparator _ToolStripSeparator9;

    internal virtual ToolStripSeparator ToolStripSeparator9
    {
        get
        {
            return _ToolStripSeparator9;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ToolStripSeparator9 = value;
        }
    }

    private ToolStripButton _ToolStripButton9;

    internal virtual ToolStripButton ToolStripButton9
    {
        get
        {
            return _ToolStripButton9;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton9 != null)
            {
                _ToolStripButton9.Click -= ToolStripButton9_Click;
            }

            _ToolStripButton9 = value;
            if (_ToolStripButton9 != null)
            {
                _ToolStripButton9.Click += ToolStripButton9_Click;
            }
        }
    }

    private ToolStripButton _ToolStripButton10;

    internal virtual ToolStripButton ToolStripButton10
    {
        get
        {
            return _ToolStripButton10;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton10 != null)
            {
                _ToolStripButton10.Click -= ToolStripButton10_Click;
            }

            _ToolStripButton10 = value;
            if (_ToolStripButton10 != null)
            {
                _ToolStripButton10.Click += ToolStripButton10_Click;
            }
        }
    }

    private OpenFileDialog _ComDlgOpen;

    public virtual OpenFileDialog ComDlgOpen
    {
        get
        {
            return _ComDlgOpen;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ComDlgOpen = value;
        }
    }

    private SaveFileDialog _ComDlgSave;

    public virtual SaveFileDialog ComDlgSave
    {
        get
        {
            return _ComDlgSave;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            _ComDlgSave = value;
        }
    }

    private ToolStripMenuItem _AddExistingDirectoryToolStripMenuItem;

    internal virtual ToolStripMenuItem AddExistingDirectoryToolStripMenuItem
    {
        get
        {
            return _AddExistingDirectoryToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_AddExistingDirectoryToolStripMenuItem != null)
            {
                _AddExistingDirectoryToolStripMenuItem.Click -= AddExistingDirectoryToolStripMenuItem_Click;
            }

            _AddExistingDirectoryToolStripMenuItem = value;
            if (_AddExistingDirectoryToolStripMenuItem != null)
            {
                _AddExistingDirectoryToolStripMenuItem.Click += AddExistingDirectoryToolStripMenuItem_Click;
            }
        }
    }

    private ToolStripButton _ToolStripButton5;

    internal virtual ToolStripButton ToolStripButton5
    {
        get
        {
            return _ToolStripButton5;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton5 != null)
            {
                _ToolStripButton5.Click -= ToolStripButton5_Click;
            }

            _ToolStripButton5 = value;
            if (_ToolStripButton5 != null)
            {
                _ToolStripButton5.Click += ToolStripButton5_Click;
            }
        }
    }

    private ToolStripButton _ToolStripButton11;

    internal virtual ToolStripButton ToolStripButton11
    {
        get
        {
            return _ToolStripButton11;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_ToolStripButton11 != null)
            {
                _ToolStripButton11.Click -= ToolStripButton11_Click;
            }

            _ToolStripButton11 = value;
            if (_ToolStripButton11 != null)
            {
                _ToolStripButton11.Click += ToolStripButton11_Click;
            }
        }
    }

    private ToolStripMenuItem _RenameToolStripMenuItem;

    internal virtual ToolStripMenuItem RenameToolStripMenuItem
    {
        get
        {
            return _RenameToolStripMenuItem;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_RenameToolStripMenuItem != null)
            {
                _RenameToolStripMenuItem.Click -= RenameToolStripMenuItem_Click;
            }

            _RenameToolStripMenuItem = value;
            if (_RenameToolStripMenuItem != null)
            {
                _RenameToolStripMenuItem.Click += RenameToolStripMenuItem_Click;
            }
        }
    }

    private Timer _Watcher;

    /// <summary>
    /// Polling timer for the shell hand-off file. InitializeComponent sets neither Interval nor
    /// Enabled, so it keeps the WinForms defaults of 100 ms and disabled until MainForm_Load turns
    /// it on. That gives about ten reads of the file per second while it is enabled.
    /// </summary>
    internal virtual Timer Watcher
    {
        get
        {
            return _Watcher;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        set
        {
            if (_Watcher != null)
            {
                _Watcher.Tick -= Watcher_Tick;
            }

            // Reassigning the timer moves the Tick subscription to the new instance, in the same
            // way the menu item setters move Click.
            _Watcher = value;
            if (_Watcher != null)
            {
                _Watcher.Tick += Watcher_Tick;
            }
        }
    }

    /// <summary>
    /// Set only in the constructor. Every add, create, rename, remove and save path is built from
    /// it.
    /// </summary>
    public string TempDir;
    public Extension[] RegisteredExtensions;
    /// <summary>
    /// Makes an empty folder, named by the user, inside the child's current directory. Watcher is
    /// off for the whole method so no hand-off Tick is handled while the modal dialog runs its own
    /// message loop. Each normal exit turns it back on, including the no-child case and dialog
    /// results other than OK or Cancel.
    /// </summary>
    public void CreateDirectory()
    {
        Watcher.Enabled = false;
        if (ActiveMdiChild is null)
        {
            Watcher.Enabled = true;
        }
        else
        {
            // DirLabel supplies both the dialog result and the new name through TextBox1. Rename
            // uses the same dialog.
            var CreateDirectoryDialog = new DirLabel();
            DialogResult dlgResult;
            dlgResult = CreateDirectoryDialog.ShowDialog();
            if (dlgResult == DialogResult.Cancel)
            {
                Watcher.Enabled = true;
                return;
            }

            if (dlgResult == DialogResult.OK)
            {
                My.MyProject.Computer.FileSystem.CreateDirectory(TempDir + ((HPIDialog)ActiveMdiChild).ActiveDir + "\\" + CreateDirectoryDialog.TextBox1.Text);
                ((HPIDialog)ActiveMdiChild).GotoDir(((HPIDialog)ActiveMdiChild).ActiveDir);
                ((HPIDialog)ActiveMdiChild).Saved = false;
            }

            CreateDirectoryDialog = null;
            Watcher.Enabled = true;
        }
    }

    /// <summary>
    /// Copies a whole folder from disk, chosen with a folder browser, into the child's current
    /// directory under the folder's own name. Watcher handling matches CreateDirectory.
    /// </summary>
    public void AddDirectory()
    {
        Watcher.Enabled = false;
        if (ActiveMdiChild is null)
        {
            Watcher.Enabled = true;
        }
        else
        {
            var FileBrowser = new FolderBrowserDialog();
            string oDir, hDir, sDir;
            DialogResult browseResult;
            FileBrowser.Description = "Select a directory to add to the HAPI Archive.";
            // No new-folder button, because this path is only for folders that already exist.
            // CreateDirectory makes new ones.
            FileBrowser.ShowNewFolderButton = false;
            browseResult = FileBrowser.ShowDialog();
            oDir = TempDir;
            hDir = ((HPIDialog)ActiveMdiChild).ActiveDir;
            sDir = My.MyProject.Computer.FileSystem.GetName(FileBrowser.SelectedPath);

            // The non-short-circuit | evaluates both tests. Either a cancel or an empty selection
            // ends the method with Watcher back on.
            if (browseResult == DialogResult.Cancel | string.IsNullOrEmpty(FileBrowser.SelectedPath))
            {
                Watcher.Enabled = true;
                return;
            }

            // CopyDirectory brings over the full subtree. Its two-argument form does not
            // overwrite, so a file that already exists at the destination makes it throw.
            My.MyProject.Computer.FileSystem.CopyDirectory(FileBrowser.SelectedPath, oDir + hDir + "\\" + sDir);
            ((HPIDialog)ActiveMdiChild).Refresh();
            ((HPIDialog)ActiveMdiChild).Saved = false;
            FileBrowser = null;
            Watcher.Enabled = true;
        }
    }

    /// <summary>
    /// Copies one or more files picked in a multi-select dialog into the child's current directory,
    /// each keeping its file name. Watcher handling matches CreateDirectory.
    /// </summary>
    public void AddFile()
    {
        Watcher.Enabled = false;
        if (ActiveMdiChild is null)
        {
            Watcher.Enabled = true;
        }
        else
        {
            var OpenDialog = new OpenFileDialog();
            DialogResult dlgResult;
            OpenDialog.Filter = "All Files|*.*";
            OpenDialog.Multiselect = true;
            dlgResult = OpenDialog.ShowDialog();

            if (dlgResult == DialogResult.Cancel)
            {
                Watcher.Enabled = true;
                return;
            }

            // Each file is copied on its own, so a failed copy only shows its message and the loop
            // goes on with the remaining files.
            foreach (var F in OpenDialog.FileNames)
            {
                try
                {
                    FileSystem.FileCopy(F, TempDir + ((HPIDialog)ActiveMdiChild).ActiveDir + "\\" + My.MyProject.Computer.FileSystem.GetName(F));
                }
                catch (Exception E)
                {
                    // SetProjectError and ClearProjectError bracket the handler so the Visual
                    // Basic Err object holds this exception only while the message box is shown.
                    ProjectData.SetProjectError(E);
                    Interaction.MsgBox(E.Message, MsgBoxStyle.Exclamation, "HPI Archiver");
                    ProjectData.ClearProjectError();
                }
            }

            // Refresh runs and Saved is cleared once the loop ends, even when every copy failed.
            OpenDialog = null;
            ((HPIDialog)ActiveMdiChild).Refresh();
            ((HPIDialog)ActiveMdiChild).Saved = false;
            Watcher.Enabled = true;
        }
    }

    /// <summary>
    /// Writes the active child's whole tree to a new archive file. HPICreate opens the target,
    /// PackThemFiles feeds it the files under RootDirectory, and HPIPackArchive writes it out. A
    /// zero from HPICreate or HPIPackArchive is reported as "Saving Unsuccessful!". Only on success
    /// is the child marked saved and its caption set to the new path.
    /// </summary>
    public void SaveAs()
    {
        Watcher.Enabled = false;
        if (ActiveMdiChild is null)
        {
            Watcher.Enabled = true;
        }
        else
        {
            var SaveDialog = new SaveFileDialog();
            int HpiFileHandle;
            string fileName, sDir;
            int iReturn;
            // "*.gp?" takes any single character after "gp", so both .gp3 and .gpf match. The
            // second filter entry lists every file.
            SaveDialog.Filter = "HAPI Files|*.hpi; *.ufo; *.gp?|All Files|*.*";
            SaveDialog.FileName = "";
            DialogResult = SaveDialog.ShowDialog();
            if (DialogResult == DialogResult.Cancel)
            {
                Watcher.Enabled = true;
                return;
            }

            fileName = SaveDialog.FileName;
            // RootDirectory rather than ActiveDir, so the whole archive is packed no matter which
            // folder the child is showing.
            sDir = TempDir + ((HPIDialog)ActiveMdiChild).RootDirectory;
            // fileName is passed by reference, as HPICreate's signature requires. A returned
            // handle of 0 is the failure case tested next.
            HpiFileHandle = UDN.HPI.Manipulation.HPIUtil.HPICreate(ref fileName, null);

            if (HpiFileHandle == 0)
            {
                Interaction.MsgBox("Saving Unsuccessful!", MsgBoxStyle.Exclamation, "HPI Archiver");
                Watcher.Enabled = true;
            }
            else
            {
                // Starting relative path for PackThemFiles, empty at the root. It is passed by
                // reference together with the handle and the source directory.
                string sPath = "";
                Declarations.PackThemFiles(ref HpiFileHandle, ref sDir, ref sPath);
                // The handle from HPICreate and the literal 1 are passed as given. A result of 0
                // is treated as a failed save.
                iReturn = UDN.HPI.Manipulation.HPIUtil.HPIPackArchive(HpiFileHandle, 1);
                if (iReturn == 0)
                {
                    // On a failed pack the child stays unsaved, so it still counts as changed.
                    Interaction.MsgBox("Saving Unsuccessful!", MsgBoxStyle.OkOnly);
                    ((HPIDialog)ActiveMdiChild).Saved = false;
                    Watcher.Enabled = true;
                }
                else
                {
                    ((HPIDialog)ActiveMdiChild).Saved = true;
                    ((HPIDialog)ActiveMdiChild).Text = SaveDialog.FileName;
                    SaveDialog = null;
                    Watcher.Enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Shows an archive picker that starts in the folder given by AdditionalFeatures.TADirectory
    /// and passes the chosen path to Declarations.Load. Load is the same entry point used for the
    /// command line at startup and for the hand-off file in Watcher_Tick. Cancel does nothing, and
    /// Watcher is left running here.
    /// </summary>
    public void LoadHPI()
    {
        var OpenDialog = new OpenFileDialog();
        OpenDialog.Filter = "HAPI Archives|*.hpi; *.ufo; *.gp?";
        OpenDialog.FileName = "";
        OpenDialog.InitialDirectory = UDN.HPI.Manipulation.AdditionalFeatures.TADirectory;
        // The result is stored in the form's own DialogResult property and read back on the next
        // line.
        DialogResult = OpenDialog.ShowDialog();

        if (DialogResult == DialogResult.Cancel)
        {
        }
        else
        {
            Declarations.Load(OpenDialog.FileName);
            OpenDialog = null;
        }
    }

    /// <summary>
    /// Deletes every selected entry of the active child from the working tree after a Yes/No
    /// confirmation, then refreshes the child and clears Saved. With no child open, or on No,
    /// nothing changes.
    /// </summary>
    public void RemoveSelected()
    {
        DialogResult dlgResult;
        if (ActiveMdiChild is null)
        {
        }
        else
        {
            // MsgBox returns a MsgBoxResult. Its Yes value is 6, the same as DialogResult.Yes, so
            // the cast lets the comparison below work.
            dlgResult = (DialogResult)Interaction.MsgBox("Are you sure you wish to remove the selected file(s)/directory(s)?", MsgBoxStyle.YesNo, "HPI Archiver");
            if (dlgResult == DialogResult.Yes)
            {
                foreach (ListViewItem LVItem in ((HPIDialog)ActiveMdiChild).ListView1.SelectedItems)
                {
                    // Image index 0 marks a directory in the child's list. Directories are removed
                    // with everything inside them, and all other items are deleted as single
                    // files.
                    if (LVItem.ImageIndex == 0)
                    {
                        My.MyProject.Computer.FileSystem.DeleteDirectory(TempDir + ((HPIDialog)ActiveMdiChild).ActiveDir + "\\" + LVItem.Text, Microsoft.VisualBasic.FileIO.DeleteDirectoryOption.DeleteAllContents);
                    }
                    else
                    {
                        My.MyProject.Computer.FileSystem.DeleteFile(TempDir + ((HPIDialog)ActiveMdiChild).ActiveDir + "\\" + LVItem.Text);
                    }
                }

                ((HPIDialog)ActiveMdiChild).Refresh();
                ((HPIDialog)ActiveMdiChild).Saved = false;
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// Renames one entry in the child's current directory. Although it checks for at least one
    /// selection, it acts only on the focused item, so with several items selected just the focused
    /// one is renamed. The same DirLabel dialog is reused, with its caption set to say whether a
    /// directory or a file is being renamed.
    /// </summary>
    public void Rename()
    {
        if (ActiveMdiChild is null)
        {
        }
        else if (((HPIDialog)ActiveMdiChild).ListView1.SelectedItems.Count > 0 && ((HPIDialog)ActiveMdiChild).ListView1.FocusedItem != null)
        {
            // MDI child open, 1 or more items selected.
            var RenameDirectoryDialog = new DirLabel();
            int mode;
            DialogResult dlgResult;
            // Image index 0 means directory, matching the test in RemoveSelected. mode records
            // which rename call to use once the dialog has closed.
            if (((HPIDialog)ActiveMdiChild).ListView1.FocusedItem.ImageIndex == 0)
            {
                RenameDirectoryDialog.Text = "Rename Directory";
                mode = 0;
            }
            else
            {
                RenameDirectoryDialog.Text = "Rename File";
                mode = 1;
            }

            dlgResult = RenameDirectoryDialog.ShowDialog();
            // An empty name ends the method before the dialog result is looked at, so clicking OK
            // with no text changes nothing, just as Cancel does.
            if (Operators.CompareString(RenameDirectoryDialog.TextBox1.Text, "", false) == 0)
            {
                return;
            }

            if (dlgResult == DialogResult.OK)
            {
                if (mode == 0)
                {
                    // RenameDirectory and RenameFile take the new name alone, not a path, so the
                    // entry stays in the same parent folder. The old path is built from TempDir,
                    // ActiveDir and the focused item's text.
                    My.MyProject.Computer.FileSystem.RenameDirectory(TempDir + ((HPIDialog)ActiveMdiChild).ActiveDir + "\\" + ((HPIDialog)ActiveMdiChild).ListView1.FocusedItem.Text, RenameDirectoryDialog.TextBox1.Text);
                    ((HPIDialog)ActiveMdiChild).Refresh();
                    ((HPIDialog)ActiveMdiChild).Saved = false;
                }
                else if (mode == 1)
                {
                    My.MyProject.Computer.FileSystem.RenameFile(TempDir + ((HPIDialog)ActiveMdiChild).ActiveDir + "\\" + ((HPIDialog)ActiveMdiChild).ListView1.FocusedItem.Text, RenameDirectoryDialog.TextBox1.Text);
                    ((HPIDialog)ActiveMdiChild).Refresh();
                    ((HPIDialog)ActiveMdiChild).Saved = false;
                }
            }
            else
            {
            }
        }
    }

    /// <summary>
    /// The active child saves itself through its own Save. With no child open the call does
    /// nothing.
    /// </summary>
    public void Save()
    {
        if (ActiveMdiChild is null)
        {
        }
        else
        {
            ((HPIDialog)ActiveMdiChild).Save();
        }
    }

    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // The timer is stopped first so that no Tick can read the hand-off file while it is being
        // removed, or after the form starts closing.
        Watcher.Enabled = false;
        // The hand-off file is removed on exit so that a path left in it is not picked up by the
        // Watcher of the next instance to start. The file's absence is checked first, and
        // Watcher_Tick already treats a missing file as nothing to open. Dir, unlike FileExists, also
        // finds the file where Mono maps the Windows path.
        if (Operators.CompareString(FileSystem.Dir("C:\\WINDOWS\\System32\\hpieditshell.set"), "", false) != 0)
        {
            My.MyProject.Computer.FileSystem.DeleteFile("C:\\WINDOWS\\System32\\hpieditshell.set");
        }
    }

    private void MainForm_Leave(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Interaction.Command returns the program's arguments as one string. When it is not empty, the
    /// whole string is handed to Declarations.Load as an archive path. Otherwise a blank child is
    /// opened.
    /// </summary>
    private void MainForm_Load(object sender, EventArgs e)
    {
        if (Operators.CompareString(Interaction.Command(), "", false) != 0)
        {
            Declarations.Load(Interaction.Command());
        }
        else
        {
            Declarations.ShowNewForm();
        }

        // Polling starts only after the first child has been set up. Before this the timer is
        // disabled.
        Watcher.Enabled = true;
    }

    /// <summary>
    /// Toolbar "New" button. It does the same as File &gt; New and Window &gt; New Window.
    /// </summary>
    private void ToolStripButton1_Click(object sender, EventArgs e)
    {
        Declarations.ShowNewForm();
    }

    /// <summary>
    /// Toolbar button 6, labelled "Add New Directory", makes an empty folder. Button 5 is the one
    /// that copies an existing folder.
    /// </summary>
    private void ToolStripButton6_Click(object sender, EventArgs e)
    {
        CreateDirectory();
    }

    /// <summary>
    /// Toolbar button 5, labelled "Add Existing Directory", copies a folder from disk.
    /// </summary>
    private void ToolStripButton5_Click(object sender, EventArgs e)
    {
        AddDirectory();
    }

    /// <summary>
    /// Toolbar button 4 is "Save As...". Button 3 is plain Save.
    /// </summary>
    private void ToolStripButton4_Click(object sender, EventArgs e)
    {
        SaveAs();
    }

    /// <summary>
    /// Toolbar button 2 is "Open", the same as File &gt; Open.
    /// </summary>
    private void ToolStripButton2_Click(object sender, EventArgs e)
    {
        LoadHPI();
    }

    /// <summary>
    /// Toolbar button 7 is "Add File(s)".
    /// </summary>
    private void ToolStripButton7_Click(object sender, EventArgs e)
    {
        AddFile();
    }

    private void AddFileToolStripMenuItem_Click(object sender, EventArgs e)
    {
        AddFile();
    }

    private void AddExistingDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
    {
        AddDirectory();
    }

    /// <summary>
    /// The menu item captioned "Add New Directory" calls CreateDirectory, not AddDirectory, in line
    /// with toolbar button 6.
    /// </summary>
    private void AddDirectoryToolStripMenuItem_Click(object sender, EventArgs e)
    {
        CreateDirectory();
    }

    /// <summary>
    /// Toolbar button 8 is "Remove Selected", which asks for confirmation before deleting anything.
    /// </summary>
    private void ToolStripButton8_Click(object sender, EventArgs e)
    {
        RemoveSelected();
    }

    private void RemoveSelectedToolStripMenuItem_Click(object sender, EventArgs e)
    {
        RemoveSelected();
    }

    private void NewToolStripMenuItem_Click(object sender, EventArgs e)
    {
        Declarations.ShowNewForm();
    }

    private void OpenToolStripMenuItem_Click(object sender, EventArgs e)
    {
        LoadHPI();
    }

    /// <summary>
    /// Window &gt; New Window opens the same blank child as File &gt; New.
    /// </summary>
    private void NewWindowToolStripMenuItem_Click(object sender, EventArgs e)
    {
        Declarations.ShowNewForm();
    }

    /// <summary>
    /// The Window menu is also the MenuStrip's MdiWindowListItem, so WinForms lists the open
    /// children after these layout commands without any code here.
    /// </summary>
    private void CascadeToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.LayoutMdi(MdiLayout.Cascade);
    }

    private void TileVerticalToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.LayoutMdi(MdiLayout.TileVertical);
    }

    private void TileHorizontalToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.LayoutMdi(MdiLayout.TileHorizontal);
    }

    private void IconsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        this.LayoutMdi(MdiLayout.ArrangeIcons);
    }

    /// <summary>
    /// Toolbar button 11 is "Rename", the same as Archive &gt; Rename.
    /// </summary>
    private void ToolStripButton11_Click(object sender, EventArgs e)
    {
        Rename();
    }

    private void RenameToolStripMenuItem_Click(object sender, EventArgs e)
    {
        Rename();
    }

    /// <summary>
    /// Opens the project's default Options form without blocking, through My.Forms.
    /// </summary>
    private void OptionsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        My.MyProject.Forms.Options.Show();
    }

    /// <summary>
    /// Toolbar button 9 opens the default HAPIMerger form without blocking. No menu item leads to
    /// it.
    /// </summary>
    private void ToolStripButton9_Click(object sender, EventArgs e)
    {
        My.MyProject.Forms.HAPIMerger.Show();
    }

    /// <summary>
    /// Polls the shell hand-off file on every tick. A failed read, such as when the file does not
    /// exist, is swallowed and ends the tick quietly. Any non-empty text is passed straight to
    /// Declarations.Load as an archive path, after the file is emptied, so each path opens once.
    /// </summary>
    private void Watcher_Tick(object sender, EventArgs e)
    {
        // Checks hpieditshell.set in System32 so that HPI
        // files can be opened from the right-click menu.
        string content;
        try
        {
            // Same fixed path that MainForm_FormClosing deletes. Any exception from the read,
            // whether the file is missing, locked or access is denied, lands in the catch.
            content = My.MyProject.Computer.FileSystem.ReadAllText("C:\\WINDOWS\\System32\\hpieditshell.set");
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            ProjectData.ClearProjectError();
            return;
        }

        if (Operators.CompareString(content, "", false) == 0)
        {
            // If the file is empty, there is nothing to open.
        }
        else
        {
            // File has content, so it must be an HPI. Emptied first, so it opens once.
            My.MyProject.Computer.FileSystem.WriteAllText("C:\\WINDOWS\\System32\\hpieditshell.set", "", false);
            // The text goes through exactly as read, with no trimming, so any trailing newline
            // written by the shell side stays part of the path.
            Declarations.Load(content);
        }
    }

    /// <summary>
    /// Toolbar button 3 is "Save", the same as File &gt; Save.
    /// </summary>
    private void ToolStripButton3_Click(object sender, EventArgs e)
    {
        Save();
    }

    private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
    {
        Save();
    }

    private void SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
    {
        SaveAs();
    }

    /// <summary>
    /// Closes only the active child. The child's own close handling decides what happens to unsaved
    /// changes.
    /// </summary>
    private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (ActiveMdiChild is null)
        {
        }
        else
        {
            ((HPIDialog)ActiveMdiChild).Close();
        }
    }

    private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
    {
        // Application.Exit closes every open form, which raises MainForm_FormClosing and so
        // removes the hand-off file.
        Application.Exit();
    }

    /// <summary>
    /// Help &gt; About opens the default About form without blocking.
    /// </summary>
    private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
    {
        My.MyProject.Forms.About.Show();
    }

    /// <summary>
    /// Toolbar button 10 opens the same About form as the Help menu.
    /// </summary>
    private void ToolStripButton10_Click(object sender, EventArgs e)
    {
        My.MyProject.Forms.About.Show();
    }
}
}
