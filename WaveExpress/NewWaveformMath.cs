/*
 * Lets the user combine the active waveform of a document with a second source and apply the
 * result. The source is a generated library shape, a typed constant or clipboard data. The
 * operation is add, subtract, multiply or divide, over the whole waveform or only the span between
 * two cursors. The constructor takes the document, cursors and clipboard data and fills the top
 * preview. Load then restores the last settings from the registry, and those assignments fire the
 * change handlers. Each input change reruns OnItemSelectionChanged, ScalarMath or the clipboard
 * code, which fill the source and result previews and keep the result in m_dbVal for the library
 * or m_dbResultant for the other two sources. OK copies the chosen array into the waveform series
 * and every view and saves the settings, while Cancel and Escape only close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.Diagnostics;

namespace WaveExpress
{
	/// <summary>
	/// Summary description for NewWaveformMath.
	/// </summary>
	public class NewWaveformMath : System.Windows.Forms.Form
	{
        //* Operation Marco
        private const int SINE      = 0;
        /// <summary>
        /// These values, starting with SINE at 0, must equal the item indexes of comboBoxEx1,
        /// because the switch and the duty-cycle key filter compare them with SelectedIndex.
        /// Reordering the combo items breaks that mapping.
        /// </summary>
        private const int SQUARE    = 1;
        private const int TRIANGLE  = 2;
        /// <summary>
        /// PULSE, together with SQUARE, EXPRISE and EXPDECAY, is one of the indexes for which
        /// textBox_DutyCycle_KeyPress applies a key filter. The other shapes get none.
        /// </summary>
        private const int PULSE     = 3;
        private const int NOISE     = 4;
        private const int EXPRISE   = 5;
        /// <summary>
        /// EXPDECAY is the last of the seven item indexes, 0 to 6. SelectedIndex is -1 while the
        /// placeholder text is shown, and no constant matches that.
        /// </summary>
        private const int EXPDECAY  = 6;

        //* Operation Type
        private int m_nOpType = -1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        /// <summary>
        /// The three previews show, from top to bottom, the active waveform with its cursors
        /// (SetPreview1), the math source (SetPreview2) and the result (SetPreview3), as the group
        /// box captions in InitializeComponent name them.
        /// </summary>
        private PreviewComponent.ArbPreview arbPreview1;
        private PreviewComponent.ArbPreview arbPreview2;
        private PreviewComponent.ArbPreview arbPreview3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The shape list. Its text is saved to and restored from the registry as "Function", while
        /// the generator switch and the duty key filter read its SelectedIndex.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxEx1;
        private System.Windows.Forms.RadioButton RB_Div;
        private System.Windows.Forms.RadioButton RB_Mul;
        private System.Windows.Forms.RadioButton RB_Sub;
        private System.Windows.Forms.RadioButton RB_Add;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OK;
        /// <summary>
        /// RB_Wfmlib, RB_ScalarMath and RB_VectorMath all sit directly in groupBox1, so Windows
        /// Forms keeps at most one of them checked. The four operation radios sit together in
        /// panel5 and form a second such group.
        /// </summary>
        private System.Windows.Forms.RadioButton RB_Wfmlib;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.RadioButton RB_VectorMath;
        /// <summary>
        /// Holds the constant for the scalar source. It starts disabled and is enabled when the
        /// scalar or clipboard source is selected.
        /// </summary>
        private System.Windows.Forms.TextBox txtBox_Val;
        private System.Windows.Forms.RadioButton RB_ScalarMath;
        /// <summary>
        /// The cycles, phase and amplitude boxes feed only the library shape generator. Each
        /// TextChanged clears its error mark and reruns OnItemSelectionChanged.
        /// </summary>
        private System.Windows.Forms.TextBox textBox_Cycles;
        private System.Windows.Forms.TextBox textBox_Phase;
        private System.Windows.Forms.TextBox textBox_WL_Amp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        /// <summary>
        /// The designer text of this label gets the cursor point count appended once, in Load.
        /// </summary>
        private System.Windows.Forms.Label label_Pts;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// Starts checked in the designer, and Read_From_Registry also checks it when no Cursors
        /// value is stored.
        /// </summary>
        private System.Windows.Forms.CheckBox CB_Cursors;
        private System.Windows.Forms.Label lbl_DutyCycle;
        /// <summary>
        /// One box serves as duty cycle, pulse width or damp factor, depending on the chosen shape.
        /// OnItemSelectionChanged switches the label text and the Enabled state to match.
        /// </summary>
        private System.Windows.Forms.TextBox textBox_DutyCycle;
        private System.Windows.Forms.Panel panel5;
        /// <summary>
        /// Marks a text box whose value failed to parse. The TextChanged handlers clear the mark
        /// before each recompute.
        /// </summary>
        private System.Windows.Forms.ErrorProvider errorProvider1;

        //* Object Data
        private CalibMDIDoc m_objDoc = null;
        /// <summary>
        /// The cursor positions are sample indexes in either order. The code always takes their min
        /// and max.
        /// </summary>
        private long m_nCursorPos1 = 0;
        private long m_nCursorPos2 = 0;
        /// <summary>
        /// m_dbVal is the library-path result. It is reallocated at the full waveform length on
        /// each rebuild and read by OK.
        /// </summary>
        private double[] m_dbVal = null;
        /// <summary>
        /// Used by ScalarMath and VectorMath for MathScalar and MathVector. The library path
        /// creates its own StdWfmMgr on each rebuild instead.
        /// </summary>
        private StdWfmMgr m_objStdWfmMgr = null;
        /// <summary>
        /// Index of the waveform in the document. Every GetWaveformSeries call in this class passes
        /// it.
        /// </summary>
        private int m_nActiveWfm = -1;

        /// <summary>
        /// The clipboard data may be null. The clipboard paths then show message 1302.
        /// </summary>
        private double[] m_dbClipBoard = null;
        /// <summary>
        /// m_dbResultant is the scalar or clipboard result that OK applies when one of those
        /// sources is selected.
        /// </summary>
        private double[] m_dbResultant = null;
        /// <summary>
        /// Parses formatted number text and filters key presses. The parameterless constructor
        /// leaves it null, so those calls throw there and the handlers' catch blocks absorb the
        /// exception.
        /// </summary>
        private ValidateUtil m_objVUtil = null;

        /// <summary>
        /// Designer container. Nothing in InitializeComponent adds to it, so it stays null and
        /// Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The parameterless constructor only builds the controls. It leaves m_objDoc null, so
        /// every handler that reads the document throws, and its own catch absorbs the exception.
        /// </summary>
        public NewWaveformMath()
		{
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
        }
        
        //* Constructor
        public NewWaveformMath(CalibMDIDoc p_objDoc
                             , int p_nActiveWfm
                             , int p_nOpType
                             , long p_nCur1
                             , long p_nCur2
                             , double[] p_dbClipBoardData
                               )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // The fields are assigned before SetPreview1 because it reads m_objDoc, m_nActiveWfm
            // and both cursors.
            m_objDoc = p_objDoc;
            m_nOpType = p_nOpType;
            m_nCursorPos1 = p_nCur1;
            m_nCursorPos2 = p_nCur2;
            // The clipboard array is kept as passed. The clipboard paths copy from it into scratch
            // arrays and do not write to it.
            m_dbClipBoard = p_dbClipBoardData;
            // Created once per dialog and shared by ScalarMath and VectorMath.
            m_objStdWfmMgr = new StdWfmMgr();
            m_nActiveWfm = p_nActiveWfm;
            m_objVUtil = new ValidateUtil();
            // Only this constructor fills arbPreview1. It is not refreshed later, because the
            // document changes only when OK is pressed.
            SetPreview1();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on an explicit Dispose call, where disposing is
			// true. On the finalizer path they are left alone.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The base Form disposes the child controls that InitializeComponent created.
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panel2 = new System.Windows.Forms.Panel();
            this.arbPreview1 = new PreviewComponent.ArbPreview();
            this.panel3 = new System.Windows.Forms.Panel();
            this.arbPreview2 = new PreviewComponent.ArbPreview();
            this.panel4 = new System.Windows.Forms.Panel();
            this.arbPreview3 = new PreviewComponent.ArbPreview();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.RB_Add = new System.Windows.Forms.RadioButton();
            this.RB_Sub = new System.Windows.Forms.RadioButton();
            this.RB_Mul = new System.Windows.Forms.RadioButton();
            this.RB_Div = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox_DutyCycle = new System.Windows.Forms.TextBox();
            this.lbl_DutyCycle = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_WL_Amp = new System.Windows.Forms.TextBox();
            this.textBox_Phase = new System.Windows.Forms.TextBox();
            this.textBox_Cycles = new System.Windows.Forms.TextBox();
            this.comboBoxEx1 = new System.Windows.Forms.ComboBox();
            this.RB_Wfmlib = new System.Windows.Forms.RadioButton();
            this.txtBox_Val = new System.Windows.Forms.TextBox();
            this.RB_ScalarMath = new System.Windows.Forms.RadioButton();
            this.RB_VectorMath = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CB_Cursors = new System.Windows.Forms.CheckBox();
            this.button2 = new System.Windows.Forms.Button();
            this.label_Pts = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.arbPreview1);
            this.panel2.Location = new System.Drawing.Point(8, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(448, 121);
            this.panel2.TabIndex = 1;
            // 
            // arbPreview1
            // 
            this.arbPreview1.BackColor = System.Drawing.Color.Black;
            this.arbPreview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.arbPreview1.Location = new System.Drawing.Point(0, 0);
            this.arbPreview1.Name = "arbPreview1";
            this.arbPreview1.Size = new System.Drawing.Size(448, 121);
            this.arbPreview1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.arbPreview2);
            this.panel3.Location = new System.Drawing.Point(8, 16);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(448, 121);
            this.panel3.TabIndex = 2;
            // 
            // arbPreview2
            // 
            this.arbPreview2.BackColor = System.Drawing.Color.Black;
            this.arbPreview2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.arbPreview2.Location = new System.Drawing.Point(0, 0);
            this.arbPreview2.Name = "arbPreview2";
            this.arbPreview2.Size = new System.Drawing.Size(448, 121);
            this.arbPreview2.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.arbPreview3);
            this.panel4.Location = new System.Drawing.Point(8, 16);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(448, 121);
            this.panel4.TabIndex = 3;
            // 
            // arbPreview3
            // 
            this.arbPreview3.BackColor = System.Drawing.Color.Black;
            this.arbPreview3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.arbPreview3.Enabled = false;
            this.arbPreview3.Location = new System.Drawing.Point(0, 0);
            this.arbPreview3.Name = "arbPreview3";
            this.arbPreview3.Size = new System.Drawing.Size(448, 121);
            this.arbPreview3.TabIndex = 0;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btn_Cancel.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_Cancel.Location = new System.Drawing.Point(87, 464);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(73, 22);
            this.btn_Cancel.TabIndex = 6;
            this.btn_Cancel.Text = "&Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_OK
            // 
            this.btn_OK.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btn_OK.ForeColor = System.Drawing.SystemColors.WindowText;
            this.btn_OK.Location = new System.Drawing.Point(7, 464);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(73, 22);
            this.btn_OK.TabIndex = 5;
            this.btn_OK.Text = "&OK";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.groupBox2.Controls.Add(this.panel5);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox2.Location = new System.Drawing.Point(8, 288);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(216, 88);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Operation";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Transparent;
            this.panel5.Controls.Add(this.RB_Add);
            this.panel5.Controls.Add(this.RB_Sub);
            this.panel5.Controls.Add(this.RB_Mul);
            this.panel5.Controls.Add(this.RB_Div);
            this.panel5.Location = new System.Drawing.Point(8, 16);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(200, 64);
            this.panel5.TabIndex = 10;
            // 
            // RB_Add
            // 
            this.RB_Add.Checked = true;
            this.RB_Add.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.RB_Add.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RB_Add.Location = new System.Drawing.Point(8, 8);
            this.RB_Add.Name = "RB_Add";
            this.RB_Add.Size = new System.Drawing.Size(51, 16);
            this.RB_Add.TabIndex = 3;
            this.RB_Add.TabStop = true;
            this.RB_Add.Text = "Add";
            this.RB_Add.CheckedChanged += new System.EventHandler(this.RB_Add_CheckedChanged);
            // 
            // RB_Sub
            // 
            this.RB_Sub.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.RB_Sub.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RB_Sub.Location = new System.Drawing.Point(112, 8);
            this.RB_Sub.Name = "RB_Sub";
            this.RB_Sub.Size = new System.Drawing.Size(73, 16);
            this.RB_Sub.TabIndex = 4;
            this.RB_Sub.Text = "Subtract";
            this.RB_Sub.CheckedChanged += new System.EventHandler(this.RB_Sub_CheckedChanged);
            // 
            // RB_Mul
            // 
            this.RB_Mul.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.RB_Mul.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RB_Mul.Location = new System.Drawing.Point(8, 40);
            this.RB_Mul.Name = "RB_Mul";
            this.RB_Mul.Size = new System.Drawing.Size(73, 16);
            this.RB_Mul.TabIndex = 5;
            this.RB_Mul.Text = "Multiply";
            this.RB_Mul.CheckedChanged += new System.EventHandler(this.RB_Mul_CheckedChanged);
            // 
            // RB_Div
            // 
            this.RB_Div.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.RB_Div.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RB_Div.Location = new System.Drawing.Point(112, 40);
            this.RB_Div.Name = "RB_Div";
            this.RB_Div.Size = new System.Drawing.Size(59, 16);
            this.RB_Div.TabIndex = 6;
            this.RB_Div.Text = "Divide";
            this.RB_Div.CheckedChanged += new System.EventHandler(this.RB_Div_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.groupBox1.Controls.Add(this.textBox_DutyCycle);
            this.groupBox1.Controls.Add(this.lbl_DutyCycle);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.textBox_WL_Amp);
            this.groupBox1.Controls.Add(this.textBox_Phase);
            this.groupBox1.Controls.Add(this.textBox_Cycles);
            this.groupBox1.Controls.Add(this.comboBoxEx1);
            this.groupBox1.Controls.Add(this.RB_Wfmlib);
            this.groupBox1.Controls.Add(this.txtBox_Val);
            this.groupBox1.Controls.Add(this.RB_ScalarMath);
            this.groupBox1.Controls.Add(this.RB_VectorMath);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(216, 272);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Math Source";
            // 
            // textBox_DutyCycle
            // 
            this.textBox_DutyCycle.Enabled = false;
            this.textBox_DutyCycle.Location = new System.Drawing.Point(120, 144);
            this.textBox_DutyCycle.Name = "textBox_DutyCycle";
            this.textBox_DutyCycle.Size = new System.Drawing.Size(40, 20);
            this.textBox_DutyCycle.TabIndex = 19;
            this.textBox_DutyCycle.Text = "50";
            this.textBox_DutyCycle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_DutyCycle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_DutyCycle_KeyPress);
            this.textBox_DutyCycle.TextChanged += new System.EventHandler(this.textBox_DutyCycle_TextChanged);
            // 
            // lbl_DutyCycle
            // 
            this.lbl_DutyCycle.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lbl_DutyCycle.Location = new System.Drawing.Point(32, 144);
            this.lbl_DutyCycle.Name = "lbl_DutyCycle";
            this.lbl_DutyCycle.Size = new System.Drawing.Size(72, 16);
            this.lbl_DutyCycle.TabIndex = 18;
            this.lbl_DutyCycle.Text = "Duty Cycle";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label10.Location = new System.Drawing.Point(168, 120);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(40, 23);
            this.label10.TabIndex = 17;
            this.label10.Text = "degrees";
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(168, 72);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(24, 23);
            this.label9.TabIndex = 16;
            this.label9.Text = "V";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(32, 200);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 16);
            this.label8.TabIndex = 15;
            this.label8.Text = "Amplitude";
            this.label8.Click += new System.EventHandler(this.label8_Click);
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(32, 120);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(40, 16);
            this.label7.TabIndex = 14;
            this.label7.Text = "Phase";
            this.label7.Click += new System.EventHandler(this.label7_Click);
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(32, 72);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 16);
            this.label6.TabIndex = 13;
            this.label6.Text = "Amplitude PK-PK";
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(32, 96);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 16);
            this.label5.TabIndex = 12;
            this.label5.Text = "Cycles";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // textBox_WL_Amp
            // 
            this.textBox_WL_Amp.Location = new System.Drawing.Point(120, 72);
            this.textBox_WL_Amp.Name = "textBox_WL_Amp";
            this.textBox_WL_Amp.Size = new System.Drawing.Size(40, 20);
            this.textBox_WL_Amp.TabIndex = 11;
            this.textBox_WL_Amp.Text = "2.0";
            this.textBox_WL_Amp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_WL_Amp.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_WL_Amp_KeyPress);
            this.textBox_WL_Amp.TextChanged += new System.EventHandler(this.textBox_WL_Amp_TextChanged);
            // 
            // textBox_Phase
            // 
            this.textBox_Phase.Location = new System.Drawing.Point(120, 120);
            this.textBox_Phase.Name = "textBox_Phase";
            this.textBox_Phase.Size = new System.Drawing.Size(40, 20);
            this.textBox_Phase.TabIndex = 10;
            this.textBox_Phase.Text = "0";
            this.textBox_Phase.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_Phase.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Phase_KeyPress);
            this.textBox_Phase.TextChanged += new System.EventHandler(this.textBox_Phase_TextChanged);
            // 
            // textBox_Cycles
            // 
            this.textBox_Cycles.Location = new System.Drawing.Point(120, 96);
            this.textBox_Cycles.Name = "textBox_Cycles";
            this.textBox_Cycles.Size = new System.Drawing.Size(40, 20);
            this.textBox_Cycles.TabIndex = 9;
            this.textBox_Cycles.Text = "1";
            this.textBox_Cycles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_Cycles.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_Cycles_KeyPress);
            this.textBox_Cycles.TextChanged += new System.EventHandler(this.textBox_Cycles_TextChanged);
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.ItemHeight = 13;
            this.comboBoxEx1.Items.AddRange(new object[] {
            "Sine",
            "Square",
            "Triangle",
            "Pulse",
            "Noise",
            "Exponential Rise",
            "Exponential Decay"});
            this.comboBoxEx1.Location = new System.Drawing.Point(32, 40);
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new System.Drawing.Size(160, 21);
            this.comboBoxEx1.TabIndex = 3;
            this.comboBoxEx1.Text = "Select the waveform";
            this.comboBoxEx1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEx1_SelectedIndexChanged);
            // 
            // RB_Wfmlib
            // 
            this.RB_Wfmlib.Checked = true;
            this.RB_Wfmlib.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.RB_Wfmlib.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RB_Wfmlib.Location = new System.Drawing.Point(16, 24);
            this.RB_Wfmlib.Name = "RB_Wfmlib";
            this.RB_Wfmlib.Size = new System.Drawing.Size(125, 16);
            this.RB_Wfmlib.TabIndex = 0;
            this.RB_Wfmlib.TabStop = true;
            this.RB_Wfmlib.Text = "Waveform Library";
            this.RB_Wfmlib.CheckedChanged += new System.EventHandler(this.RB_Wfmlib_CheckedChanged);
            // 
            // txtBox_Val
            // 
            this.txtBox_Val.Enabled = false;
            this.txtBox_Val.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.txtBox_Val.Location = new System.Drawing.Point(120, 200);
            this.txtBox_Val.Name = "txtBox_Val";
            this.txtBox_Val.Size = new System.Drawing.Size(40, 20);
            this.txtBox_Val.TabIndex = 4;
            this.txtBox_Val.Text = "1.0";
            this.txtBox_Val.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBox_Val.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBox_Val_KeyPress);
            this.txtBox_Val.TextChanged += new System.EventHandler(this.txtBox_Val_TextChanged);
            // 
            // RB_ScalarMath
            // 
            this.RB_ScalarMath.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.RB_ScalarMath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.RB_ScalarMath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RB_ScalarMath.Location = new System.Drawing.Point(16, 176);
            this.RB_ScalarMath.Name = "RB_ScalarMath";
            this.RB_ScalarMath.Size = new System.Drawing.Size(125, 16);
            this.RB_ScalarMath.TabIndex = 2;
            this.RB_ScalarMath.Text = "Scalar Value";
            this.RB_ScalarMath.CheckedChanged += new System.EventHandler(this.RB_ScalarMath_CheckedChanged);
            // 
            // RB_VectorMath
            // 
            this.RB_VectorMath.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.RB_VectorMath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.RB_VectorMath.ForeColor = System.Drawing.SystemColors.ControlText;
            this.RB_VectorMath.Location = new System.Drawing.Point(16, 232);
            this.RB_VectorMath.Name = "RB_VectorMath";
            this.RB_VectorMath.Size = new System.Drawing.Size(152, 24);
            this.RB_VectorMath.TabIndex = 8;
            this.RB_VectorMath.Text = "Copy from clipboard";
            this.RB_VectorMath.CheckedChanged += new System.EventHandler(this.RB_VectorMath_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(168, 200);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(16, 23);
            this.label4.TabIndex = 5;
            this.label4.Text = "V";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.panel1.Controls.Add(this.CB_Cursors);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.btn_Cancel);
            this.panel1.Controls.Add(this.btn_OK);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.panel1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(232, 504);
            this.panel1.TabIndex = 0;
            // 
            // CB_Cursors
            // 
            this.CB_Cursors.Checked = true;
            this.CB_Cursors.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CB_Cursors.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.CB_Cursors.Location = new System.Drawing.Point(24, 400);
            this.CB_Cursors.Name = "CB_Cursors";
            this.CB_Cursors.Size = new System.Drawing.Size(160, 24);
            this.CB_Cursors.TabIndex = 9;
            this.CB_Cursors.Text = "Only Between Cursors";
            this.CB_Cursors.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.CB_Cursors.CheckedChanged += new System.EventHandler(this.CB_Cursors_CheckedChanged);
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(187)), ((System.Byte)(225)));
            this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.button2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.button2.Location = new System.Drawing.Point(167, 464);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(64, 24);
            this.button2.TabIndex = 8;
            this.button2.Text = "&Help";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label_Pts
            // 
            this.label_Pts.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.label_Pts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label_Pts.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label_Pts.Location = new System.Drawing.Point(112, 144);
            this.label_Pts.Name = "label_Pts";
            this.label_Pts.Size = new System.Drawing.Size(232, 17);
            this.label_Pts.TabIndex = 7;
            this.label_Pts.Text = "Selected Number of Points:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Controls.Add(this.label_Pts);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(240, 8);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(464, 168);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Selected Waveform";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.panel3);
            this.groupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox4.Location = new System.Drawing.Point(240, 184);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(464, 152);
            this.groupBox4.TabIndex = 9;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Math Source";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.panel4);
            this.groupBox5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.groupBox5.Location = new System.Drawing.Point(240, 344);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(464, 152);
            this.groupBox5.TabIndex = 10;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Resultant Waveform";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // NewWaveformMath
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(230)), ((System.Byte)(253)));
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(714, 504);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewWaveformMath";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Waveform Math";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NewWaveformMath_KeyDown);
            this.Load += new System.EventHandler(this.NewWaveformMath_Load);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void StdWfmList_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }
        
        /// <summary>
        /// Shows the whole active waveform with the cursor marks. Failures are only traced, and the
        /// preview keeps its old content.
        /// </summary>
        private void SetPreview1()
        {
            // Any exception is caught here, so the constructor still completes and the dialog
            // opens even when the top preview could not be filled.
            try
            {
                WaveformSeries l_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);
                System.Double[] l_dbVal = l_objWfm.m_dbVal;

                // SetParent is called before the data is set, and LoadWaveForm after SetDataValue.
                // The other two preview methods use the same order.
                arbPreview1.SetParent(this);
                arbPreview1.SetDataValue(l_dbVal);
                arbPreview1.LoadWaveForm();
                // The long cursor positions are cast to int here, as in every preview call.
                // Positions above int.MaxValue would not survive the cast.
                arbPreview1.SetCursorPosition((int)m_nCursorPos1,
                                              (int)m_nCursorPos2
                                              );
            }
            catch
            {
                Trace.WriteLine("\n EXCEPTION:- in SetPreview1 in WaveformMath");
            }
            finally
            {
            }
        }
        /// <summary>
        /// Shows the math source in the middle preview with the same cursor marks as the top one.
        /// Callers pass a full-length array, so the shape lines up with the original waveform.
        /// </summary>
        private void SetPreview2(System.Double[] p_dbVal)
        {
            try
            {
                // A null input leaves the previous preview in place.
                if (p_dbVal == null)
                {
                    return;
                }
                arbPreview2.SetParent(this);
                arbPreview2.SetDataValue(p_dbVal);
                arbPreview2.LoadWaveForm();
                arbPreview2.SetCursorPosition((int)m_nCursorPos1,
                                              (int)m_nCursorPos2
                                              );

            }
            catch
            {
                Trace.WriteLine("\n EXCEPTION:- in SetPreview2 in WaveformMath");
            }
            finally
            {
            }
        }
        /// <summary>
        /// Shows a result in the bottom preview. The library path reaches it through WaveformAdd,
        /// WaveformSub and WaveformMul, and the other sources call it with the array that
        /// ScalarMath or VectorMath returned.
        /// </summary>
        private void SetPreview3(System.Double[] p_dbVal)
        {
            try
            {
                // A null result leaves the previous bottom preview in place, as SetPreview2 does
                // for the source.
                if (p_dbVal == null)
                {
                    return;
                }
                arbPreview3.SetParent(this);
                arbPreview3.SetDataValue(p_dbVal);
                arbPreview3.LoadWaveForm();
                arbPreview3.SetCursorPosition((int)m_nCursorPos1,(int)m_nCursorPos2);

            }
            catch
            {
                Trace.WriteLine("\n EXCEPTION:- in SetPreview3 in WaveformMath");
            }
            finally
            {
            }
        }

        /// <summary>
        /// Choosing a shape rebuilds the source and the result at once. The rebuild handles
        /// whichever source is selected, not only the library.
        /// </summary>
        private void comboBoxEx1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                OnItemSelectionChanged();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Rebuilds the waveform-library preview and result from the text boxes. The text-changed,
        /// cursor and operation handlers call it on every change, so each keystroke re-runs all
        /// validation and can raise a message box. The result is written to m_dbVal, not
        /// m_dbResultant.
        /// </summary>
        private void OnItemSelectionChanged()
        {
            try
            {
                // l_lStartSmaple is the index at which the generated shape is placed in the
                // full-length source preview array.
                long l_lSize = 0,
                     l_lStartSmaple = 0,
                     l_lCycle = 0;

                // Each value stays 0 when its text is empty or fails to parse, and the later
                // checks rely on that.
                System.Double l_dbAmp = 0,
                              l_dbPhase = 0,
                              l_dbDuty = 0;

                WaveformSeries l_objWfm;
                // The series is read again on every rebuild, so the length used always matches the
                // document at this moment.
                l_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);
                long l_lWaveFormSize = l_objWfm.m_dbVal.GetLength(0);

                if (CB_Cursors.Checked == true)
                {
                    // With the cursor option on, the selection includes both ends. For example,
                    // cursors 19 and 10 give 10 points starting at index 10. Without it, the full
                    // waveform length is used and the start becomes 0 later.
                    l_lSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                }
                else
                {
                    l_lSize = l_lWaveFormSize;
                }

                // The lower cursor is taken as the start whatever the cursor order. It is used
                // only when the cursor option is on, or for the clipboard window.
                long l_lStartPos = Math.Min(m_nCursorPos1, m_nCursorPos2);
                // These incomplete entries are rejected before parsing. Any other text that fails
                // to parse leaves l_dbAmp at 0, and the amplitude test further down then returns
                // quietly.
                if (textBox_WL_Amp.Text.Length == 0 ||
                    textBox_WL_Amp.Text == "m" ||
                    textBox_WL_Amp.Text == "u" ||
                    textBox_WL_Amp.Text == null ||
                    textBox_WL_Amp.Text == "." ||
                    textBox_WL_Amp.Text == "0")
                {
                    // This shows the message but does not return. For example, typing 0.5 passes
                    // through the text "0" and shows it once, because each keystroke reruns this
                    // method.
                    System.Windows.Forms.MessageBox.Show("1303: Invalid Amplitude.",
                                    "ArbExpress",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    try
                    {
                        // A parse failure marks the box with an error and leaves the amplitude at
                        // 0.
                        l_dbAmp = m_objVUtil.GetDeFormattedValue(textBox_WL_Amp.Text);
                    }
                    catch
                    {
                        this.errorProvider1.SetError(textBox_WL_Amp, "Invalid Value");
                    }
                }
                // An empty cycle box shows the message but continues. The count stays 0, and the
                // fewer-than-one-cycle test ends the update.
                if (textBox_Cycles.Text.Length == 0)
                {
                    System.Windows.Forms.MessageBox.Show("1304: Invalid Cycle.",
                                    "ArbExpress",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);
                }
                else
                {
                    try
                    {
                        // Convert.ToInt64 accepts only whole numbers, so text such as "1.5"
                        // throws. The count then stays 0 and the cycle test below ends the update.
                        l_lCycle = System.Convert.ToInt64(textBox_Cycles.Text);
                    }
                    catch
                    {
                        this.errorProvider1.SetError(textBox_Cycles, "Invalid Value");
                    }
                }
                if (textBox_Phase.Text != "")
                {
                    try
                    {
                        l_dbPhase = System.Convert.ToDouble(textBox_Phase.Text);
                    }
                    catch
                    {
                        this.errorProvider1.SetError(textBox_Phase, "Invalid Value");
                    }
                    // The phase is accepted from 0 to 360 inclusive. Text that failed to parse
                    // leaves 0, which passes this test.
                    if (l_dbPhase < 0 || l_dbPhase > 360)
                    {
                        // Unlike the empty-phase message below, an out-of-range phase ends the
                        // update here. For example, 400 is refused and 360 is accepted.
                        System.Windows.Forms.MessageBox.Show("1305: Invalid Phase.",
                                        "ArbExpress",
                                        System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("1305: Invalid Phase.",
                        "ArbExpress",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                }

                if (textBox_DutyCycle.Text != "")
                {
                    try
                    {
                        // The duty text is parsed for every shape, including Sine, Triangle and
                        // Noise, which do not use it.
                        l_dbDuty = System.Convert.ToDouble(textBox_DutyCycle.Text);
                    }
                    catch
                    {
                        this.errorProvider1.SetError(textBox_DutyCycle, "Invalid Value");
                    }
                }
                else
                {
                    // This check does not look at the chosen shape, so clearing the box shows the
                    // message even for Sine, where the box is disabled after a rebuild.
                    System.Windows.Forms.MessageBox.Show("1306: Invalid Duty Cycle/Pulse width.",
                    "ArbExpress",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                }
                // This test uses the combo text while the switch below uses SelectedIndex. Both
                // rely on the item string and its position staying in step.
                if (comboBoxEx1.Text == "Square")
                {
                    // This check applies to Square only. Pulse and the exponential shapes take the
                    // same box as a width or damp factor with no range test here.
                    if (l_dbDuty < 1 || l_dbDuty > 99.9)
                    {
                        // For example, 50 passes, while 0.5 and 100 show this message and end the
                        // update. A duty text that failed to parse is 0, so Square refuses it
                        // here.
                        System.Windows.Forms.MessageBox.Show("1307: Invalid Duty Cycle, Range 1 - 99.9.",
                        "ArbExpress",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                        return;
                    }
                }
                // An empty phase has already shown its message above, but it stops the update only
                // here.
                if (textBox_WL_Amp.Text.Length < 1 ||
                    textBox_Cycles.Text.Length < 1 ||
                    textBox_Phase.Text.Length < 1)
                {
                    return;
                }
                if (l_dbAmp <= 0 || l_lCycle < 1)
                {
                    // A failed or non-positive amplitude, or fewer than one cycle, ends the update
                    // without a message, since any message was already shown above.
                    return;
                }
                // Each cycle needs at least two points. For example, 10 selected points allow at
                // most 5 cycles, and 6 are refused. This limit is checked only when the cursor
                // option is on.
                if (l_lCycle > l_lSize / 2 && CB_Cursors.Checked)
                {
                    // A size of 1 means both cursors are on the same sample, so no cycle fits.
                    // Both previews are cleared so that no stale result stays visible.
                    if (l_lSize == 1)
                    {
                        System.Windows.Forms.MessageBox.Show("1301: Cursor 1 and 2 are in the same location.",
                        "ArbExpress",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);

                        arbPreview2.ClearPreview();
                        arbPreview3.ClearPreview();
                        return;
                    }
                    System.Windows.Forms.MessageBox.Show("1303: Invalid number of cycles or Insufficient points selected",
                    "ArbExpress",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);

                    arbPreview2.ClearPreview();
                    arbPreview3.ClearPreview();
                    return;
                }
                // The clipboard path is also handled here, so any change to the shared inputs
                // re-runs the clipboard math too.
                if (RB_VectorMath.Checked)
                {
                    // The series is fetched again here, so the clipboard branch works from the
                    // current waveform length.
                    WaveformSeries p_objWfm;
                    p_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);
                    l_lWaveFormSize = p_objWfm.m_dbVal.GetLength(0);
                    // The clipboard window always comes from the cursors, even with the cursor
                    // option off.
                    l_lSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                    l_lStartPos = Math.Min(m_nCursorPos1, m_nCursorPos2);
                    long l_lCtr = 0;
                    if (m_dbClipBoard == null)
                    {
                        System.Windows.Forms.MessageBox.Show("1302: Clipboard has no waveform data",
                        "ArbExpress",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                    // At most the selection length is copied. For example, cursors 100 and 149
                    // give 50 points: a 30-value clipboard fills indexes 100 to 129, and an
                    // 80-value clipboard contributes only its first 50. The start plus the count
                    // must stay within the waveform length, or Array.Copy throws.
                    l_lCtr = l_lSize > m_dbClipBoard.GetLength(0) ? m_dbClipBoard.GetLength(0) : l_lSize;
                    // The scratch array spans the whole waveform and is zero outside the copied
                    // span, so VectorMath sees zeros there.
                    System.Double[] l_dbScratch = new double[l_lWaveFormSize];
                    // The casts to int follow the long window values. The copy puts clipboard
                    // value 0 at the lower cursor.
                    System.Array.Copy(m_dbClipBoard, 0, l_dbScratch, (int)l_lStartPos, (int)l_lCtr);
                    // The scratch array is previewed instead of the raw clipboard, so the data
                    // appears at its cursor position.
                    SetPreview2(l_dbScratch);
                    // VectorMath returns a new full-length array and, when it succeeds, has
                    // already set m_dbResultant to the same array that is assigned below.
                    System.Double[] l_dbNewWfm = VectorMath(l_dbScratch);
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
                else if (RB_ScalarMath.Checked)
                {
                    // ScalarMath reads txtBox_Val and the operation radios itself. It returns null
                    // unless the scalar source is selected and the input is accepted.
                    System.Double[] l_dbNewWfm = ScalarMath();
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    // The middle preview is cleared because a constant has no waveform of its own
                    // to show.
                    arbPreview2.ClearPreview();
                    arbPreview3.ClearPreview();
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
                else
                {
                    // l_dbWfm2 holds only the generated points and is used for the math. l_dbWfm1
                    // is full length, with the shape placed at the start sample, and is used only
                    // for the source preview.
                    System.Double[] l_dbWfm1 = new double[l_lWaveFormSize];
                    System.Double[] l_dbWfm2 = new double[l_lSize];
                    // A settings structure is built for every shape on each rebuild, though the
                    // switch uses only the one for the chosen shape.
                    INFO_WFM l_enWfmVal = new INFO_WFM();
                    INFO_SINE l_enWfmSine = new INFO_SINE();
                    INFO_SQUARE l_enWfmSquare = new INFO_SQUARE();
                    INFO_TRI l_enWfmTri = new INFO_TRI();
                    INFO_PULSE l_enWfmPulse = new INFO_PULSE();
                    INFO_NOISE l_enWfmNoise = new INFO_NOISE();
                    INFO_EXPRISE l_enWfmExpRise = new INFO_EXPRISE();
                    // Exponential decay also fills an INFO_EXPRISE, so both exponential shapes
                    // take the same fields: cycles, phase and damp factor.
                    INFO_EXPRISE l_enWfmExpDecay = new INFO_EXPRISE();

                    // The generator fills exactly l_lSize points, indexes 0 to l_lSize - 1, of
                    // l_dbWfm2.
                    l_enWfmVal.lAction = 0;
                    // The parsed amplitude box value becomes dblAmp, and the offset is fixed at 0,
                    // so the generated shape is not shifted.
                    l_enWfmVal.dblAmp = l_dbAmp;
                    l_enWfmVal.dblOffset = 0;
                    l_enWfmVal.lStart = 0;
                    l_enWfmVal.lStop = (int)l_lSize - 1;
                    l_enWfmVal.lSize = (int)l_lSize;
                    // A local manager generates the shape, and m_objStdWfmMgr is left for the
                    // scalar and clipboard math.
                    StdWfmMgr l_objFnc = new StdWfmMgr();

                    // With the initial "Select the waveform" text, SelectedIndex is -1, so no case
                    // matches and nothing is generated.
                    switch (comboBoxEx1.SelectedIndex)
                    {
                        case SINE:
                            {
                                // The duty-cycle box and its label are updated only here, after
                                // validation. An early return above leaves them as they were for
                                // the previous shape.
                                textBox_DutyCycle.Enabled = false;
                                // The whole-number cycle count from the text box becomes the
                                // sine's cycle value, and the phase is passed in degrees as typed.
                                l_enWfmSine.dblCycle = l_lCycle;
                                l_enWfmSine.dblPhase = l_dbPhase;

                                // MakeSineWaveform takes the output array first, while the other
                                // generators in this switch take it last.
                                l_objFnc.MakeSineWaveform(l_dbWfm2, ref l_enWfmSine, ref l_enWfmVal);
                                // With the cursor option on, the shape is placed at the lower
                                // cursor, so it lines up with the window that WaveformAdd and the
                                // others combine.
                                l_lStartSmaple = (CB_Cursors.Checked == true ? l_lStartPos : 0);
                                // Without the cursor option, l_lSize equals the waveform length
                                // and the copy starts at 0, so the shape fills l_dbWfm1
                                // completely.
                                Array.Copy(l_dbWfm2, 0, l_dbWfm1, (int)l_lStartSmaple, (int)l_lSize);
                                SetPreview2(l_dbWfm1);

                                // l_dbCurWfm1 is the document's own array. The combine methods
                                // read it and write only to m_dbVal, so the document stays
                                // unchanged until OK.
                                System.Double[] l_dbCurWfm1 = l_objWfm.m_dbVal;
                                // WaveformAdd, WaveformSub and WaveformMul write into m_dbVal, so
                                // it must be allocated at the waveform length before they are
                                // called.
                                m_dbVal = new System.Double[l_dbCurWfm1.GetLength(0)];

                                // Divide has no branch in the library cases.
                                // RB_Wfmlib_CheckedChanged turns RB_Div off and disables it while
                                // the library is the source.
                                if (RB_Add.Checked)
                                {
                                    // For example, with cursors 10 and 19, l_dbWfm2 holds 10
                                    // points and m_dbVal[12] becomes l_dbCurWfm1[12] plus
                                    // l_dbWfm2[2].
                                    WaveformAdd(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Sub.Checked)
                                {
                                    WaveformSub(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Mul.Checked)
                                {
                                    WaveformMul(l_dbCurWfm1, l_dbWfm2);
                                }
                                break;
                            }
                        case SQUARE:
                            {
                                // Square reads the shared box as a duty cycle in percent, which
                                // the 1 to 99.9 check above enforces.
                                textBox_DutyCycle.Enabled = true;
                                // The label is reset here because Pulse and the exponential shapes
                                // rename it.
                                lbl_DutyCycle.Text = "Duty Cycle";

                                l_enWfmSquare.dblCycle = l_lCycle;
                                l_enWfmSquare.dblPhase = l_dbPhase;
                                // lDuty receives the percent value that was already checked
                                // against 1 to 99.9.
                                l_enWfmSquare.lDuty = l_dbDuty;
                                l_enWfmSquare.lRiseTime = 0.001;
                                l_enWfmSquare.lFallTime = 0.001;
                                l_enWfmSquare.lFallType = 0;
                                l_enWfmSquare.lFallType = 0;
                                // MakeSquareWaveform fills l_dbWfm2 from the settings. The
                                // placement, preview and combine steps after it match the Sine
                                // case.
                                l_objFnc.MakeSquareWaveform(ref l_enWfmVal
                                                           ,ref l_enWfmSquare
                                                           ,l_dbWfm2
                                                          );

                                l_lStartSmaple = (CB_Cursors.Checked == true ? l_lStartPos : 0);
                                Array.Copy(l_dbWfm2, 0, l_dbWfm1, (int)l_lStartSmaple, (int)l_lSize);
                                SetPreview2(l_dbWfm1);

                                System.Double[] l_dbCurWfm1 = l_objWfm.m_dbVal;
                                m_dbVal = new System.Double[l_dbCurWfm1.GetLength(0)];

                                if (RB_Add.Checked)
                                {
                                    WaveformAdd(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Sub.Checked)
                                {
                                    WaveformSub(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Mul.Checked)
                                {
                                    WaveformMul(l_dbCurWfm1, l_dbWfm2);
                                }
                                break;
                            }
                        case TRIANGLE:
                            {
                                // Triangle uses only cycles and phase, so the duty box is
                                // disabled.
                                textBox_DutyCycle.Enabled = false;
                                l_enWfmTri.dblCycle = l_lCycle;
                                l_enWfmTri.dblPhase = l_dbPhase;
                                
                                l_objFnc.MakeTriangleWaveform(ref l_enWfmVal
                                        , ref l_enWfmTri
                                        , l_dbWfm2 
                                        );
                                l_lStartSmaple = (CB_Cursors.Checked == true ? l_lStartPos : 0);
                                Array.Copy(l_dbWfm2, 0, l_dbWfm1, (int)l_lStartSmaple, (int)l_lSize);
                                SetPreview2(l_dbWfm1);

                                System.Double[] l_dbCurWfm1 = l_objWfm.m_dbVal;
                                m_dbVal = new System.Double[l_dbCurWfm1.GetLength(0)];

                                if (RB_Add.Checked)
                                {
                                    WaveformAdd(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Sub.Checked)
                                {
                                    WaveformSub(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Mul.Checked)
                                {
                                    WaveformMul(l_dbCurWfm1, l_dbWfm2);
                                }
                                break;
                            }
                        case PULSE:
                            {
                                // The box is enabled so the width can be edited. Its key filter
                                // then applies the amplitude rules for this index.
                                textBox_DutyCycle.Enabled = true;
                                l_enWfmPulse.dblCycle = l_lCycle;
                                l_enWfmPulse.dblPhase = l_dbPhase;
                                l_enWfmPulse.lDelay = 0;
                                // Pulse reads the shared box as the pulse width, and the label is
                                // changed to match.
                                l_enWfmPulse.l50Width = l_dbDuty;
                                l_enWfmPulse.lDirect = 0;
                                l_enWfmPulse.lRiseTime = 0.001;
                                l_enWfmPulse.lFallTime = 0.001;
                                l_enWfmPulse.lFallType = 0;
                                l_enWfmPulse.lFallType = 0;

                                // The label is renamed after the settings are filled, but before
                                // generation, so a generator exception still leaves the new label.
                                lbl_DutyCycle.Text = "Pulse Width";

                                l_objFnc.MakePulseWaveform(ref l_enWfmVal
                                                          ,ref l_enWfmPulse
                                                          ,l_dbWfm2
                                                          );
                                l_lStartSmaple = (CB_Cursors.Checked == true ? l_lStartPos : 0);
                                Array.Copy(l_dbWfm2, 0, l_dbWfm1, (int)l_lStartSmaple, (int)l_lSize);
                                SetPreview2(l_dbWfm1);

                                System.Double[] l_dbCurWfm1 = l_objWfm.m_dbVal;
                                m_dbVal = new System.Double[l_dbCurWfm1.GetLength(0)];

                                if (RB_Add.Checked)
                                {
                                    WaveformAdd(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Sub.Checked)
                                {
                                    WaveformSub(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Mul.Checked)
                                {
                                    WaveformMul(l_dbCurWfm1, l_dbWfm2);
                                }
                                break;
                            }
                        case NOISE:
                            {
                                // Noise uses no duty value, so the box is disabled.
                                textBox_DutyCycle.Enabled = false;
                                l_enWfmNoise.dblBase = l_dbPhase;
                                // Noise takes no cycle count. The phase box value is passed as its
                                // dblBase.
                                l_objFnc.MakeNoiseWaveform(ref l_enWfmVal
                                                          ,ref l_enWfmNoise
                                                          ,l_dbWfm2 
                                                          );

                                l_lStartSmaple = (CB_Cursors.Checked == true ? l_lStartPos : 0);
                                Array.Copy(l_dbWfm2, 0, l_dbWfm1, (int)l_lStartSmaple, (int)l_lSize);
                                SetPreview2(l_dbWfm1);

                                System.Double[] l_dbCurWfm1 = l_objWfm.m_dbVal;
                                m_dbVal = new System.Double[l_dbCurWfm1.GetLength(0)];

                                if (RB_Add.Checked)
                                {
                                    WaveformAdd(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Sub.Checked)
                                {
                                    WaveformSub(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Mul.Checked)
                                {
                                    WaveformMul(l_dbCurWfm1, l_dbWfm2);
                                }
                                break;
                            }
                        case EXPRISE:
                            {
                                // The damp factor box is enabled. Its key filter uses
                                // IsValidKeyPressforDampFactor for this index.
                                textBox_DutyCycle.Enabled = true;
                                lbl_DutyCycle.Text = "Damp Factor";
                                l_enWfmExpRise.dblCycle = l_lCycle;
                                l_enWfmExpRise.dblPhase = l_dbPhase;
                                // The exponential shapes read the shared box as the damp factor.
                                l_enWfmExpRise.dblDampFactor = l_dbDuty;

                                l_objFnc.MakeExpRiseWaveform(ref l_enWfmVal
                                                            ,ref l_enWfmExpRise 
                                                            ,l_dbWfm2 
                                                            );

                                l_lStartSmaple = (CB_Cursors.Checked == true ? l_lStartPos : 0);
                                Array.Copy(l_dbWfm2, 0, l_dbWfm1, (int)l_lStartSmaple, (int)l_lSize);
                                SetPreview2(l_dbWfm1);

                                System.Double[] l_dbCurWfm1 = l_objWfm.m_dbVal;
                                m_dbVal = new System.Double[l_dbCurWfm1.GetLength(0)];

                                if (RB_Add.Checked)
                                {
                                    WaveformAdd(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Sub.Checked)
                                {
                                    WaveformSub(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Mul.Checked)
                                {
                                    WaveformMul(l_dbCurWfm1, l_dbWfm2);
                                }
                                break;
                            }
                        case EXPDECAY:
                            {
                                textBox_DutyCycle.Enabled = true;
                                lbl_DutyCycle.Text = "Damp Factor";
                                l_enWfmExpDecay.dblCycle = l_lCycle;
                                l_enWfmExpDecay.dblPhase = l_dbPhase;
                                l_enWfmExpDecay.dblDampFactor = l_dbDuty;

                                // Apart from this generator call, the decay case follows the same
                                // steps as exponential rise.
                                l_objFnc.MakeExpDecayWaveform(ref l_enWfmVal
                                                             ,ref l_enWfmExpDecay
                                                             ,l_dbWfm2
                                                             );

                                l_lStartSmaple = (CB_Cursors.Checked == true ? l_lStartPos : 0);
                                Array.Copy(l_dbWfm2, 0, l_dbWfm1, (int)l_lStartSmaple, (int)l_lSize);
                                SetPreview2(l_dbWfm1);

                                System.Double[] l_dbCurWfm1 = l_objWfm.m_dbVal;
                                m_dbVal = new System.Double[l_dbCurWfm1.GetLength(0)];

                                if (RB_Add.Checked)
                                {
                                    WaveformAdd(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Sub.Checked)
                                {
                                    WaveformSub(l_dbCurWfm1, l_dbWfm2);
                                }
                                else if (RB_Mul.Checked)
                                {
                                    WaveformMul(l_dbCurWfm1, l_dbWfm2);
                                }
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
            finally
            {
            }
        }
        /// <summary>
        /// Combines the current waveform with a generated one into m_dbVal and previews it.
        /// Precondition: m_dbVal is at least as long as l_dbWfm1, and l_dbWfm2 has at least stop -
        /// start points.
        /// </summary>
        private void WaveformAdd(System.Double[] l_dbWfm1, System.Double[] l_dbWfm2)
        {
            try
            {
                // The window bounds are taken from the cursors in either order, and then set again
                // below according to the cursor option.
                long l_lStart = Math.Min(m_nCursorPos1, m_nCursorPos2);
                long l_lStop = Math.Max(m_nCursorPos1, m_nCursorPos2);
                l_lStart = CB_Cursors.Checked == true ? Math.Min(m_nCursorPos1, m_nCursorPos2) : 0;
                // The window is half-open, [start, stop). For example, cursors 10 and 19 combine
                // indexes 10 to 18 with l_dbWfm2[0] to [8], and index 19 is copied unchanged.
                // Without the cursor option, every index is combined.
                l_lStop = CB_Cursors.Checked == true ? Math.Max(m_nCursorPos1, m_nCursorPos2) : m_dbVal.GetLength(0);

                // The loop runs over the current waveform's length, so every index of m_dbVal is
                // written, whether it is inside the window or not.
                for (int i = 0; i < l_dbWfm1.GetLength(0); i++)
                {
                    if (i >= l_lStart && i < l_lStop)
                    {
                        // The generated array starts at the window start, so it is indexed
                        // relative to l_lStart.
                        m_dbVal[i] = l_dbWfm1[i] + l_dbWfm2[i - l_lStart];
                    }
                    else
                    {
                        // Samples outside the window are copied unchanged, so the result is always
                        // a full-length waveform.
                        m_dbVal[i] = l_dbWfm1[i];
                    }
                }
                // The bottom preview shows the combined full waveform once the loop has finished.
                SetPreview3(m_dbVal);
            }
            catch
            {
            }
            finally
            {
            }
        }
        /// <summary>
        /// The window and indexing rules are the same as in WaveformAdd, with subtraction, current
        /// minus generated.
        /// </summary>
        private void WaveformSub(System.Double[] l_dbWfm1, System.Double[] l_dbWfm2)
        {
            try
            {
                // Here the bounds are ints, so they index both arrays directly in the loop.
                int l_lStart = (int)Math.Min(m_nCursorPos1, m_nCursorPos2);
                int l_lStop =  (int)Math.Max(m_nCursorPos1, m_nCursorPos2);
                l_lStart = CB_Cursors.Checked == true ? (int)Math.Min(m_nCursorPos1, m_nCursorPos2) : 0;
                l_lStop  = CB_Cursors.Checked == true ? (int)Math.Max(m_nCursorPos1, m_nCursorPos2) : m_dbVal.GetLength(0);
                for (int i = 0; i < l_dbWfm1.GetLength(0); i++)
                {
                    if (i >= l_lStart && i < l_lStop)
                    {
                        // For example, a current value of 1.0 and a generated value of 0.25 give
                        // 0.75.
                        m_dbVal[i] = l_dbWfm1[i] - l_dbWfm2[i - l_lStart];
                    }
                    else
                    {
                        m_dbVal[i] = l_dbWfm1[i];
                    }

                }
                SetPreview3(m_dbVal);
            }
            catch
            {
            }
            finally
            {
            }
        }
        /// <summary>
        /// The window and indexing rules are the same as in WaveformAdd, with multiplication.
        /// </summary>
        private void WaveformMul(System.Double[] l_dbWfm1, System.Double[] l_dbWfm2)
        {
            try
            {
                int l_lStart = (int)Math.Min(m_nCursorPos1, m_nCursorPos2);
                int l_lStop =  (int)Math.Max(m_nCursorPos1, m_nCursorPos2);
                l_lStart = CB_Cursors.Checked == true ? (int)Math.Min(m_nCursorPos1, m_nCursorPos2) : 0;
                l_lStop  = CB_Cursors.Checked == true ? (int)Math.Max(m_nCursorPos1, m_nCursorPos2) : m_dbVal.GetLength(0);
                for (int i = 0; i < l_dbWfm1.GetLength(0); i++)
                {
                    if (i >= l_lStart && i < l_lStop)
                    {
                        // For example, a current value of 2.0 times a generated value of 0.5 gives
                        // 1.0. Samples outside the window are not multiplied, so they keep their
                        // values instead of becoming zero.
                        m_dbVal[i] = l_dbWfm1[i] * l_dbWfm2[i - l_lStart];
                    }
                    else
                    {
                        m_dbVal[i] = l_dbWfm1[i];
                    }
                }
                SetPreview3(m_dbVal);
            }
            catch
            {
            }
            finally
            {

            }
        }
        /// <summary>
        /// Writes the chosen result to the waveform series and to every view, then saves the dialog
        /// settings. Any exception skips the rest of the apply silently.
        /// </summary>
        private void btn_OK_Click(object sender, System.EventArgs e)
        {
            try
            {
                WaveformView l_objView = null;
                // The series is fetched before any check, so a failure here skips the whole apply.
                WaveformSeries l_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);

                // The cast assumes the document has at least one view. An empty list throws, and
                // the apply is skipped.
                WaveformView l_objWView = (WaveformView)m_objDoc.viewList[0];
                // When the first view's IsClearPointDraw returns nonzero, the button's dialog
                // result is switched to Cancel and nothing is written.
                if (l_objWView.IsClearPointDraw() != 0)
                {
                    btn_OK.DialogResult = DialogResult.Cancel;
                    return;
                }
                if (RB_ScalarMath.Checked || RB_VectorMath.Checked)
                {
                    // The scalar and clipboard paths leave their result in m_dbResultant, and the
                    // library path leaves it in m_dbVal. The source radio picks which one is
                    // applied.
                    m_dbVal = m_dbResultant; 
                }

                // A null result, for example when no library shape was ever generated, ends the
                // apply with Cancel.
                if (m_dbVal == null)
                {
                    btn_OK.DialogResult = DialogResult.Cancel;
                    return;
                }
                // With the cursor option on, equal cursors give nothing to apply.
                if (m_nCursorPos1 == m_nCursorPos2 && CB_Cursors.Checked == true)
                {
                    return;
                }

                // The series is updated before the views so that both hold the same array.
                l_objWfm.SetWaveformData(m_dbVal);

                // Every view gets the same array reference, the one also handed to the series.
                for (int i = 0; i < m_objDoc.viewList.Count; i++)
                {
                    l_objView = (WaveformView)m_objDoc.viewList[i];
                    // In each view, the data update sits between MathUndoStack and MathRedoStack.
                    // Keep this order.
                    l_objView.MathUndoStack();
                    // Each view replaces the data of its own active waveform.
                    l_objView.SetDataValue(l_objView.ActiveWaveform, m_dbVal);
                    // The maximum point index is the last index. For example, a 1000-point result
                    // gives 999.
                    l_objView.SetMaxPointValue((long)(m_dbVal.GetLength(0) - 1));
                    l_objView.MathRedoStack();
                    l_objView.Update();
                }
                // After the loop, l_objView is the last view in the list, so only that view gets
                // SetYAxisParam.
                l_objView.SetYAxisParam();
                // Settings are saved only after a successful apply. Cancel and Escape leave the
                // stored settings unchanged.
                Write_To_Registry();
            }
            catch
            {
            }
            finally
            {
            }
        }
        //* ScalarMath is not valid for min cursor gap. 
        private System.Double[] ScalarMath()
        {
            // Applies the typed constant to a copy of the active waveform, so the document is
            // untouched until OK. Returns null when the scalar source is not selected or the input
            // is rejected.
            System.Double l_dbScalar = 0.0;
            try
            {
                WaveformSeries p_objNew = m_objDoc.GetWaveformSeries(m_nActiveWfm);

                int tmplSize = p_objNew.m_dbVal.GetLength(0);

                // The copy has the waveform's full length, for example 1000 points even when the
                // window is only 50.
                System.Double[] l_nPrev1 = new System.Double[tmplSize];

                // The copy is taken because MathScalar is handed this array in place of the
                // document data.
                System.Array.Copy(p_objNew.m_dbVal, l_nPrev1, tmplSize);

                if (RB_ScalarMath.Checked)
                {
                    // These incomplete entries are rejected before parsing. Text that fails to
                    // parse keeps the scalar at 0, marks the box with an error, and the math still
                    // runs.
                    if (txtBox_Val.Text.Length == 0 ||
                        txtBox_Val.Text == "." || txtBox_Val.Text == null ||
                        txtBox_Val.Text == "-" || txtBox_Val.Text == "m" 
                        || txtBox_Val.Text == "u")
                    {
                        System.Windows.Forms.MessageBox.Show("1308: Invalid Scalar Value.",
                                    "ArbExpress",
                                    System.Windows.Forms.MessageBoxButtons.OK,
                                    System.Windows.Forms.MessageBoxIcon.Error);
                        return null;
                    }
                    
                    try
                    {
                        l_dbScalar = m_objVUtil.GetDeFormattedValue(txtBox_Val.Text);
                    }
                    catch
                    {
                        this.errorProvider1.SetError(txtBox_Val, "Invalid Value");
                    }

                    int l_nOp = -1;
                    int l_nStart = 0;

                    // The default stop is the last index, so a 1000-point waveform passes 0 and
                    // 999.
                    int l_nStop = l_nPrev1.GetLength(0) - 1;

                    // Without the cursor option, the range passed is 0 to length - 1. With it, the
                    // range runs from the smaller to the larger cursor.
                    if (CB_Cursors.Checked == true)
                    {
                        long l_nSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                        if (l_nSize == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("1301: Cursor 1 and 2 are in the same location.",
                            "ArbExpress",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                            return null;
                        }
                        
                        // For example, cursors 149 and 100 pass start 100 and stop 149.
                        // WaveformAdd treats its stop as exclusive in its own loop, but here the
                        // larger cursor itself is passed.
                        l_nStart = (int)Math.Min(m_nCursorPos1, m_nCursorPos2);
                        l_nStop = (int)Math.Max(m_nCursorPos1, m_nCursorPos2);
                    }
                    

                    // Operation codes are 0 add, 1 subtract, 2 multiply and 3 divide. The same
                    // codes are stored under "Operation" in the registry. With no radio checked,
                    // -1 is passed.
                    if (RB_Add.Checked)
                    {
                        l_nOp = 0;
                    }
                    else if (RB_Sub.Checked)
                    {
                        l_nOp = 1;
                    }
                    else if (RB_Mul.Checked)
                    {
                        l_nOp = 2;
                    }
                    else if (RB_Div.Checked)
                    {
                        l_nOp = 3;
                    }

                    // The result is read from l_nPrev1 after this call, so the range and operation
                    // code decide which of its values differ from the document.
                    m_objStdWfmMgr.MathScalar(l_nOp, 
                                              l_nPrev1, 
                                              l_dbScalar, 
                                              l_nStart, 
                                              l_nStop);
                    
                    // m_dbResultant is set here, so the stored result follows every successful
                    // scalar run, whichever handler called it.
                    m_dbResultant = l_nPrev1;
                    return l_nPrev1;
                }
                // Callers such as txtBox_Val_TextChanged run this for any source, so null here
                // only means that no scalar result exists.
                return null;    
            }
            catch
            {
            }
            // Reached only after an exception, and callers treat it like rejected input.
            return null;
        }

        //* VectorMath is not valid for min cursor gap.
        private System.Double[] VectorMath(System.Double[] p_nPrev2)
        {
            // Applies the clipboard scratch array to a copy of the active waveform. The start
            // passed is the lower cursor with the cursor option on and 0 without it, and the
            // scratch array is zero outside the clipboard span.
            try
            {
                // A null clipboard shows the information message and returns null, so callers
                // leave their previews and m_dbResultant alone.
                if (m_dbClipBoard == null)
                {
                    System.Windows.Forms.MessageBox.Show("1302: Clipboard has no waveform data",
                    "ArbExpress",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                    return null;
                }

                WaveformSeries p_objNew = m_objDoc.GetWaveformSeries(m_nActiveWfm);

                int p_nSize1 = p_objNew.m_dbVal.GetLength(0);

                System.Double[] l_nPrev1 = new System.Double[p_nSize1];

                // The document array is copied, so the math works on a private array and the
                // document is untouched until OK.
                System.Array.Copy(p_objNew.m_dbVal, l_nPrev1, p_nSize1);
                
                // With another source selected, null is returned after the copy.
                if (RB_VectorMath.Checked)
                {
                    int l_nOp = -1;
                    int l_nStart = 0;
                    int l_nStop = l_nPrev1.GetLength(0) - 1;

                    if (CB_Cursors.Checked == true)
                    {
                        // The span is computed as an int here, while ScalarMath keeps it as a
                        // long.
                        int l_nSize = (int)Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                        if (l_nSize == 0) 
                        {
                            System.Windows.Forms.MessageBox.Show("1301: Cursor 1 and 2 are in the same location.",
                            "ArbExpress",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                            return null;
                        }
                        // Both ends of the range depend on the cursors. Without the cursor
                        // option, the range runs from 0 to the last index.
                        l_nStart = (int)Math.Min(m_nCursorPos1, m_nCursorPos2);
                        l_nStop = (int)Math.Max(m_nCursorPos1, m_nCursorPos2);
                    }

                    if (RB_Add.Checked)
                    {
                        l_nOp = 0;
                    }
                    else if (RB_Sub.Checked)
                    {
                        l_nOp = 1;
                    }
                    else if (RB_Mul.Checked)
                    {
                        l_nOp = 2;
                    }
                    else if (RB_Div.Checked)
                    {
                        l_nOp = 3;
                    }

                    // The 0.0 argument is unused by this call site's math. The operation codes
                    // match those in ScalarMath.
                    m_objStdWfmMgr.MathVector(l_nOp, 
                                              l_nPrev1, 
                                              p_nPrev2, 
                                              0.0, 
                                              l_nStart, 
                                              l_nStop);
                    
                    m_dbResultant = l_nPrev1;
                    return l_nPrev1;
                }
                return null;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// btn_Cancel has DialogResult Cancel, so the dialog returns Cancel, and nothing is written
        /// to the document or the registry.
        /// </summary>
        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        
        //* WL = Waveform Lib
        private void RB_Wfmlib_CheckedChanged(object sender, System.EventArgs e)
        {
            // Runs on both check and uncheck. Leaving the library re-enables Divide and the scalar
            // box, and entering it recomputes the library result.
            try
            {
                if (RB_Wfmlib.Checked)
                {
                    // Add is selected before Divide is disabled, so the library path is never left
                    // with a checked operation that it has no branch for.
                    if (RB_Div.Checked == true)
                    {
                        RB_Add.Checked = true;
                    }
                    RB_Div.Enabled = false;

                    // The shape list becomes usable and the scalar box is disabled, because this
                    // source reads the shape boxes.
                    comboBoxEx1.Enabled = true;
                    txtBox_Val.Enabled = false;
                    // Both previews are cleared first, so a rebuild that ends early leaves them
                    // empty instead of showing the previous source.
                    arbPreview2.ClearPreview();
                    arbPreview3.ClearPreview();
                    OnItemSelectionChanged();
                }
                else
                {
                    RB_Div.Enabled = true;
                    comboBoxEx1.Enabled = false;
                    txtBox_Val.Enabled = true;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Selecting the scalar source recomputes at once, so the preview matches the current text
        /// box value.
        /// </summary>
        private void RB_ScalarMath_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                if (RB_ScalarMath.Checked)
                {
                    // Divide is allowed for a constant, and the shape list is disabled.
                    RB_Div.Enabled = true;
                    comboBoxEx1.Enabled = false;
                    txtBox_Val.Enabled = true;
                    System.Double[] l_dbNewWfm = ScalarMath();
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    arbPreview2.ClearPreview();
                    arbPreview3.ClearPreview();
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
                else
                {
                    // On uncheck, the controls go back to the library layout.
                    RB_Div.Enabled = false;
                    comboBoxEx1.Enabled = true;
                    txtBox_Val.Enabled = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Both checking and unchecking go to OnVectorMath, which branches on the current state.
        /// </summary>
        private void RB_VectorMath_CheckedChanged(object sender, System.EventArgs e)
        {
            OnVectorMath();
        }
        /// <summary>
        /// Rebuilds the clipboard scratch array and result whenever the clipboard source is
        /// selected. The window comes from the cursors, as in OnItemSelectionChanged.
        /// </summary>
        private void OnVectorMath()
        {
            try
            {
                if (RB_VectorMath.Checked)
                {
                    RB_Div.Enabled = true;
                    comboBoxEx1.Enabled = false;
                    // The scalar box is enabled here as well, as it is for the scalar source.
                    txtBox_Val.Enabled = true;
                    arbPreview2.ClearPreview();
                    arbPreview3.ClearPreview();

                    WaveformSeries p_objWfm;
                    p_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);
                    long l_lWaveFormSize = p_objWfm.m_dbVal.GetLength(0);
                    // For example, cursors 30 and 10 give 21 points starting at index 10.
                    long l_lSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                    long l_lStartPos = Math.Min(m_nCursorPos1, m_nCursorPos2);
                    long l_lCtr = 0;

                    if (m_dbClipBoard == null)
                    {
                        System.Windows.Forms.MessageBox.Show("1302: Clipboard has no waveform data",
                        "ArbExpress",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                    // The copy count is the smaller of the window length and the clipboard length.
                    l_lCtr = l_lSize > m_dbClipBoard.GetLength(0) ? m_dbClipBoard.GetLength(0) : l_lSize;
                    System.Double[] l_dbScratch = new double[l_lWaveFormSize];

                    
                    System.Array.Copy(m_dbClipBoard, 0, l_dbScratch, (int)l_lStartPos, (int)l_lCtr);
                    SetPreview2(l_dbScratch);

                    System.Double[] l_dbNewWfm = VectorMath(l_dbScratch);
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
                else
                {
                    RB_Div.Enabled = false;
                    comboBoxEx1.Enabled = true;
                    txtBox_Val.Enabled = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The operation radios fire CheckedChanged for both the one being checked and the one
        /// being cleared, so one switch can recompute more than once. Each handler uses whichever
        /// radios are checked at that moment.
        /// </summary>
        private void RB_Add_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // m_nOpType starts from the constructor argument. The operation handlers overwrite
                // it with the codes 0 to 3.
                m_nOpType = 0;
                if (RB_ScalarMath.Checked)
                {
                    System.Double[] l_dbNewWfm = ScalarMath();
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
                else if (RB_Wfmlib.Checked)
                {
                    OnItemSelectionChanged();
                }
                else if (RB_VectorMath.Checked)
                {
                    // This branch builds the scratch array the same way as OnVectorMath and then
                    // runs VectorMath with Add as the checked operation.
                    WaveformSeries p_objWfm;
                    p_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);
                    long l_lWaveFormSize = p_objWfm.m_dbVal.GetLength(0);
                    long l_lSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                    long l_lStartPos = Math.Min(m_nCursorPos1, m_nCursorPos2);
                    System.Double[] l_dbScratch = new double[l_lWaveFormSize];
                    long l_lCtr = l_lSize > m_dbClipBoard.GetLength(0) ? m_dbClipBoard.GetLength(0) : l_lSize;
                    
                    System.Array.Copy(m_dbClipBoard, 0, l_dbScratch, (int)l_lStartPos, (int)l_lCtr);
                    SetPreview2(l_dbScratch);

                    System.Double[] l_dbNewWfm = VectorMath(l_dbScratch);
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
            }
            catch
            {
            }
        }

        private void RB_Sub_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Code 1 matches the subtract code that ScalarMath, VectorMath and the registry
                // use.
                m_nOpType = 1;
                if (RB_ScalarMath.Checked)
                {
                    System.Double[] l_dbNewWfm = ScalarMath();
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
                else if (RB_Wfmlib.Checked)
                {
                    OnItemSelectionChanged();
                }
                else if (RB_VectorMath.Checked)
                {
                    if (m_dbClipBoard == null)
                    {
                        System.Windows.Forms.MessageBox.Show("1302: Clipboard has no waveform data",
                        "ArbExpress",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                    WaveformSeries p_objWfm;
                    p_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);
                    long l_lWaveFormSize = p_objWfm.m_dbVal.GetLength(0);
                    long l_lSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                    long l_lStartPos = Math.Min(m_nCursorPos1, m_nCursorPos2);
                    System.Double[] l_dbScratch = new double[l_lWaveFormSize];
                    long l_lCtr = l_lSize > m_dbClipBoard.GetLength(0) ? m_dbClipBoard.GetLength(0) : l_lSize;
                    
                    System.Array.Copy(m_dbClipBoard, 0, l_dbScratch, (int)l_lStartPos, (int)l_lCtr);
                    SetPreview2(l_dbScratch);

                    System.Double[] l_dbNewWfm = VectorMath(l_dbScratch);
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
            }
            catch
            {
            }
        }

        private void RB_Mul_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Code 2 is multiply, as in ScalarMath, VectorMath and the registry.
                m_nOpType = 2;
                if (RB_ScalarMath.Checked)
                {
                    System.Double[] l_dbNewWfm = ScalarMath();
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
                else if (RB_Wfmlib.Checked)
                {
                    OnItemSelectionChanged();
                }
                else if (RB_VectorMath.Checked)
                {
                    if (m_dbClipBoard == null)
                    {
                        System.Windows.Forms.MessageBox.Show("1302: Clipboard has no waveform data",
                        "ArbExpress",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                    WaveformSeries p_objWfm;
                    p_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);
                    long l_lWaveFormSize = p_objWfm.m_dbVal.GetLength(0);
                    long l_lSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                    long l_lStartPos = Math.Min(m_nCursorPos1, m_nCursorPos2);
                    System.Double[] l_dbScratch = new double[l_lWaveFormSize];
                    long l_lCtr = l_lSize > m_dbClipBoard.GetLength(0) ? m_dbClipBoard.GetLength(0) : l_lSize;
                    

                    System.Array.Copy(m_dbClipBoard, 0, l_dbScratch, (int)l_lStartPos, (int)l_lCtr);
                    SetPreview2(l_dbScratch);
                    
                    System.Double[] l_dbNewWfm = VectorMath(l_dbScratch);

                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Divide is reachable only from the scalar and clipboard sources, so it has no library
        /// branch.
        /// </summary>
        private void RB_Div_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Code 3 is divide, which only the scalar and clipboard sources can reach.
                m_nOpType = 3;
                if (RB_ScalarMath.Checked)
                {
                    // If the box text cannot be parsed, this call throws and the catch ends the
                    // handler before any math runs.
                    System.Double l_dbScalar = m_objVUtil.GetDeFormattedValue(txtBox_Val.Text);
                    // The handler also runs when Divide is being unchecked, so the zero test
                    // applies only in the checked state.
                    if (RB_Div.Checked)
                    {
                        // The zero-divisor message is informational. ScalarMath still runs with
                        // the value.
                        if (l_dbScalar == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("1309: Divide by zero error, invalid scalar value",
                            "ArbExpress",
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                        }
                    }
                    System.Double[] l_dbNewWfm = ScalarMath();
                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
                else if (RB_VectorMath.Checked)
                {
                    if (m_dbClipBoard == null)
                    {
                        System.Windows.Forms.MessageBox.Show("1302: Clipboard has no waveform data",
                        "ArbExpress",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }
                    WaveformSeries p_objWfm;
                    p_objWfm = m_objDoc.GetWaveformSeries(m_nActiveWfm);
                    long l_lWaveFormSize = p_objWfm.m_dbVal.GetLength(0);
                    long l_lSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;
                    long l_lStartPos = Math.Min(m_nCursorPos1, m_nCursorPos2);
                    System.Double[] l_dbScratch = new double[ l_lWaveFormSize ] ;
                    long l_lCtr = l_lSize > m_dbClipBoard.GetLength(0) ? m_dbClipBoard.GetLength(0) : l_lSize;

                    
                    System.Array.Copy(m_dbClipBoard,
                                      0,
                                      l_dbScratch,
                                      (int)l_lStartPos,
                                      (int)l_lCtr);
                    SetPreview2(l_dbScratch);

                    System.Double[] l_dbNewWfm = VectorMath(l_dbScratch);

                    if (l_dbNewWfm == null)
                    {
                        return;
                    }
                    SetPreview3(l_dbNewWfm);
                    m_dbResultant = l_dbNewWfm;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Toggling the cursor option changes both the window size and the start, so the library
        /// result is rebuilt.
        /// </summary>
        private void CB_Cursors_CheckedChanged(object sender, System.EventArgs e)
        {
            // The rebuild covers whichever source is selected, since OnItemSelectionChanged also
            // handles the scalar and clipboard paths.
            OnItemSelectionChanged();
        }

        /// <summary>
        /// The settings are restored in Load, after the constructor has set the document, because
        /// assigning Checked and Text fires the change handlers, which read m_objDoc.
        /// </summary>
        private void NewWaveformMath_Load(object sender, System.EventArgs e)
        {
            try
            {
                Read_From_Registry();
                // A restored Divide operation can coexist with the library source here, so the
                // radio is disabled again after the restore.
                if (RB_Wfmlib.Checked == true)
                {
                    RB_Div.Enabled = false;
                }
                // The clipboard result is rebuilt after all settings have been restored.
                if (RB_VectorMath.Checked == true)
                {
                    OnVectorMath();
                }
                // The point count shown is always the cursor span, whether or not the cursor
                // option is on.
                long l_lSize = Math.Abs(m_nCursorPos1 - m_nCursorPos2) + 1;

                // For example, cursors 10 and 19 make the label read "Selected Number of Points:
                // 10".
                label_Pts.Text += " " + l_lSize.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The error mark is cleared on every edit. The recompute sets it again if the new text
        /// still fails to parse.
        /// </summary>
        private void textBox_WL_Amp_TextChanged(object sender, System.EventArgs e)
        {
            this.errorProvider1.SetError(textBox_WL_Amp, "");
            OnItemSelectionChanged();
        }

        /// <summary>
        /// Same pattern as the amplitude box: the mark is cleared, and then the result is rebuilt.
        /// </summary>
        private void textBox_Cycles_TextChanged(object sender, System.EventArgs e)
        {
            this.errorProvider1.SetError(textBox_Cycles, "");
            OnItemSelectionChanged();
        }

        private void textBox_Phase_TextChanged(object sender, System.EventArgs e)
        {
            this.errorProvider1.SetError(textBox_Phase, "");
            OnItemSelectionChanged();
        }

        /// <summary>
        /// Runs for any source, but ScalarMath returns null unless the scalar source is selected,
        /// so the other sources are left alone.
        /// </summary>
        private void txtBox_Val_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // The mark is cleared before ScalarMath, which sets it again if the text still
                // fails to parse.
                this.errorProvider1.SetError(txtBox_Val, "");
                RB_Div.Enabled = true;
                txtBox_Val.Enabled = true;
                // ScalarMath returns null for other sources, so the previews are cleared and
                // replaced only when a scalar result exists.
                System.Double[] l_dbNewWfm = ScalarMath();
                if (l_dbNewWfm == null)
                {
                    return;
                }
                arbPreview2.ClearPreview();
                arbPreview3.ClearPreview();
                SetPreview3(l_dbNewWfm);
                m_dbResultant = l_dbNewWfm;
            }
            catch
            {
            }
        }
        private void label8_Click(object sender, System.EventArgs e)
        {
        }
        private void label7_Click(object sender, System.EventArgs e)
        {
        }
        private void label5_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Opens the compiled help file at this dialog's topic, with the Help button as parent.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Help.ShowHelp((Control)sender, "ArbExpress.chm", "/Dialog_Box/Waveform_Math_Dialog_Box.htm");	

        }
        
        /// <summary>
        /// Restores the last used settings. Missing values fall back to defaults. A stored value
        /// that Convert.ToInt32 cannot read throws, and the catch then skips every later setting.
        /// </summary>
        private void Read_From_Registry()
        {
            string l_strValue = null;
            // One ArbRegistry reads every value under the Waveform Math key, and l_strValue is
            // reused for each read.
            ArbRegistry l_objAreg = new ArbRegistry();
            bool l_bRet = false;

            try
            {
                // Key names and value codes must match those written in Write_To_Registry.
                if (l_objAreg.ReadRegistry((int)Registry_Key_Type.CURRENT_USER, "Waveform Math", "Mathsource", ref l_strValue))
                {
                    // Source codes are 0 library, 1 scalar and 2 clipboard. Any other number falls
                    // back to the library.
                    int l_intValue = System.Convert.ToInt32(l_strValue);
                    if (l_intValue == 0)
                    {
                        // Setting Checked fires RB_Wfmlib_CheckedChanged when the state changes,
                        // which rebuilds the library result with the boxes as they are at this
                        // point.
                        RB_Wfmlib.Checked = true;
                        comboBoxEx1.Enabled = true;
                        textBox_WL_Amp.Enabled = true;
                        textBox_Cycles.Enabled = true;
                        textBox_Phase.Enabled = true;
                        RB_Div.Enabled = false;
                        txtBox_Val.Enabled = false;
                    }
                    else if (l_intValue == 1)
                    {
                        // Setting Checked fires RB_ScalarMath_CheckedChanged when the state
                        // changes, which runs ScalarMath before txtBox_Val has its stored text.
                        RB_ScalarMath.Checked = true;
                        txtBox_Val.Enabled = true;
                        RB_Div.Enabled = true;
                    }
                    else if (l_intValue == 2)
                    {
                        // Setting Checked fires RB_VectorMath_CheckedChanged, and so OnVectorMath,
                        // when the state changes.
                        RB_VectorMath.Checked = true;
                        RB_Div.Enabled = true;
                    }
                    else
                    {
                        // Unknown codes only check the library radio, and the Enabled states are
                        // left as they are.
                        RB_Wfmlib.Checked = true;
                    }
                }

                // Cursors is stored as the text true or false. Any other stored text unchecks the
                // option, and a missing value checks it.
                l_bRet = l_objAreg.ReadRegistry((int)(Registry_Key_Type.CURRENT_USER),
                                                "Waveform Math",
                                                "Cursors",
                                                ref l_strValue);
                if (l_bRet)
                {
                    if (l_strValue == "true")
                    {
                        CB_Cursors.Checked = true;
                    }
                    else
                    {
                        CB_Cursors.Checked = false;
                    }
                }
                else
                {
                    CB_Cursors.Checked = true;
                }

                // Operation codes 0 to 3 check Add, Subtract, Multiply or Divide, and other codes
                // check Add. Each assignment fires that radio's handler, which recomputes.
                if (l_objAreg.ReadRegistry((int)Registry_Key_Type.CURRENT_USER, "Waveform Math", "Operation", ref l_strValue))
                {
                    int l_intValue = System.Convert.ToInt32(l_strValue);
                    if (l_intValue == 0)
                    {
                        RB_Add.Checked = true;

                    }
                    else if (l_intValue == 1)
                    {
                        RB_Sub.Checked = true;
                    }
                    else if (l_intValue == 2)
                    {
                        RB_Mul.Checked = true;
                    }
                    else if (l_intValue == 3)
                    {
                        RB_Div.Checked = true;
                    }
                    else
                    {
                        RB_Add.Checked = true;
                    }
                }

                l_bRet = l_objAreg.ReadRegistry((int)(Registry_Key_Type.CURRENT_USER),
                                                "Waveform Math",
                                                "Amp_WL",
                                                ref l_strValue);
                if (l_bRet)
                {
                    // Assigning Text fires textBox_WL_Amp_TextChanged and so a rebuild. The stored
                    // text is used as read.
                    textBox_WL_Amp.Text = l_strValue;
                }
                else
                {
                    // With no stored value, the amplitude becomes 2.
                    textBox_WL_Amp.Text = "2";
                }
                l_bRet = l_objAreg.ReadRegistry((int)(Registry_Key_Type.CURRENT_USER),
                                                "Waveform Math",
                                                "Cycles",
                                                ref l_strValue);
                if (l_bRet)
                {
                    textBox_Cycles.Text = l_strValue;
                }
                else
                {
                    textBox_Cycles.Text = "1";
                }
                l_bRet = l_objAreg.ReadRegistry((int)(Registry_Key_Type.CURRENT_USER),
                                                "Waveform Math",
                                                "Phase",
                                                ref l_strValue);
                if (l_bRet)
                {
                    textBox_Phase.Text = l_strValue;
                }
                else
                {
                    textBox_Phase.Text = "0";
                }
                
                l_bRet = l_objAreg.ReadRegistry((int)(Registry_Key_Type.CURRENT_USER),
                                                "Waveform Math",
                                                "Duty Cycle",
                                                ref l_strValue);
                if (l_bRet)
                {
                    // The duty text is restored as stored. The Square range check happens in the
                    // rebuild that this assignment fires.
                    textBox_DutyCycle.Text = l_strValue;
                }
                else
                {
                    textBox_DutyCycle.Text = "50";
                }
                l_bRet = l_objAreg.ReadRegistry((int)(Registry_Key_Type.CURRENT_USER),
                                                "Waveform Math",
                                                "Function",
                                                ref l_strValue);
                if (l_bRet)
                {
                    // The shape is restored by its text, so a stored value must match a combo item
                    // string exactly for the choice to apply.
                    comboBoxEx1.Text = l_strValue;
                }
                l_bRet = l_objAreg.ReadRegistry((int)(Registry_Key_Type.CURRENT_USER),
                                                "Waveform Math",
                                                "Amp_Scalar",
                                                ref l_strValue);
                if (l_bRet)
                {
                    // Setting the scalar text fires txtBox_Val_TextChanged, which recomputes when
                    // the scalar source is selected.
                    txtBox_Val.Text = l_strValue;
                }
                else
                {
                    txtBox_Val.Text = "1";
                }
                l_bRet = l_objAreg.ReadRegistry((int)(Registry_Key_Type.CURRENT_USER),
                                                "Waveform Math",
                                                "Cursors",
                                                ref l_strValue);
                if (l_bRet)
                {
                    if (l_strValue == "true")
                    {
                        CB_Cursors.Checked = true;
                    }
                    else
                    {
                        CB_Cursors.Checked = false;
                    }
                }
                else
                {
                    CB_Cursors.Checked = true;
                }
                l_objAreg = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Saves the dialog state in the formats that Read_From_Registry expects: number codes for
        /// the radios, raw text for the boxes, and "true" or "false" for the cursor option.
        /// </summary>
        private void Write_To_Registry()
        {
            string l_strValue = null;
            ArbRegistry l_objAreg = new ArbRegistry();

            try
            {
                //* Mathsource
                if (RB_Wfmlib.Checked)
                {
                    l_strValue = "0";
                }
                else if (RB_ScalarMath.Checked)
                {
                    l_strValue = "1";
                }
                else if (RB_VectorMath.Checked)
                {
                    l_strValue = "2";
                }
                else
                {
                    l_strValue = "0";
                }
                // The source code written here, 0, 1 or 2, is the one Read_From_Registry maps back
                // to a radio.
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Mathsource", l_strValue);

                //* Operation
                if (RB_Add.Checked)
                {
                    l_strValue = "0";
                }
                else if (RB_Sub.Checked)
                {
                    l_strValue = "1";
                }
                else if (RB_Mul.Checked)
                {
                    l_strValue = "2";
                }
                else if (RB_Div.Checked)
                {
                    l_strValue = "3";
                }
                else
                {
                    l_strValue = "0";
                }
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Operation", l_strValue);

                //* Amp_WL
                l_strValue = textBox_WL_Amp.Text;
                // An empty amplitude is saved as 1. Read_From_Registry uses 2 only when no value
                // is stored at all.
                if (l_strValue == "")
                {
                    l_strValue = "1";
                }
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Amp_WL", l_strValue);

                //* Cycles
                l_strValue = textBox_Cycles.Text;
                if (l_strValue == "")
                {
                    l_strValue = "1";
                }
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Cycles", l_strValue);

                //* Phase
                l_strValue = textBox_Phase.Text;
                if (l_strValue == "")
                {
                    l_strValue = "0";
                }
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Phase", l_strValue);

                //* Duty CYcle
                l_strValue = textBox_DutyCycle.Text;
                if (l_strValue == "")
                {
                    l_strValue = "50";
                }
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Duty Cycle", l_strValue);

                //* Function
                l_strValue = comboBoxEx1.Text;
                // The combo text is saved as shown, including the placeholder when no shape was
                // chosen.
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Function", l_strValue);

                //* Amp_Scalar
                l_strValue = txtBox_Val.Text;
                if (l_strValue == "")
                {
                    // An empty scalar box is saved as 0.
                    l_strValue = "0";
                }
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Amp_Scalar", l_strValue);

                //* Cursors
                if (CB_Cursors.Checked)
                {
                    l_strValue = "true";
                }
                else
                {
                    l_strValue = "false";
                }
                // The cursor option is written last, as the text true or false that
                // Read_From_Registry compares against.
                l_objAreg.WriteRegistry((int)(Registry_Key_Type.CURRENT_USER), "Waveform Math", "Cursors", l_strValue);
                l_objAreg = null;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Escape closes the dialog without applying, the same as Cancel.
        /// </summary>
        private void NewWaveformMath_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Takes care of ESCAPE key encounter event
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                // Closing a modal dialog this way leaves its result as Cancel, so the caller
                // applies nothing.
                this.Close();
            }
        }

        /// <summary>
        /// Key filtering lives in ValidateUtil. The caret position is passed so that it can judge
        /// where the character would go.
        /// </summary>
        private void textBox_Cycles_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                // SelectionStart is the caret index where the typed character would be inserted.
                int l_nSelStart = textBox_Cycles.SelectionStart;
                // IsValidKeyPress judges the key from the event and the caret index, and this
                // handler does nothing else.
                m_objVUtil.IsValidKeyPress(e, l_nSelStart);
            }
            catch
            {
            }
        }

        private void textBox_Phase_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int l_nSelStart = textBox_Cycles.SelectionStart;
                m_objVUtil.IsValidKeyPressforPhase(e, l_nSelStart);
            }
            catch
            {
            }
        }

        private void textBox_WL_Amp_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int l_nSelStart = textBox_WL_Amp.SelectionStart;
                // The amplitude filter also gets the current text, so it can judge the whole entry
                // and not only the new key.
                m_objVUtil.IsValidKeyPressforAmp(e, l_nSelStart, textBox_WL_Amp.Text);
            }
            catch
            {
            }
        }

        private void txtBox_Val_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int l_nSelStart = txtBox_Val.SelectionStart;
                // The scalar box uses the offset filter with its current text, in the same way the
                // amplitude box passes its text.
                m_objVUtil.IsValidKeyPressforOffset(e, l_nSelStart, txtBox_Val.Text);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The same box accepts different input per shape: duty cycle for Square, width for Pulse,
        /// and damp factor for the exponential shapes. Other shapes get no filtering.
        /// </summary>
        private void textBox_DutyCycle_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                int l_nSelStart = textBox_Cycles.SelectionStart;
                // The filter is chosen by SelectedIndex, so it follows the same constants as the
                // generator switch.
                if (comboBoxEx1.SelectedIndex == SQUARE)
                {
                    m_objVUtil.IsValidKeyPressforDutyCycle(e, l_nSelStart);
                }
                else if (comboBoxEx1.SelectedIndex == PULSE)
                {
                    m_objVUtil.IsValidKeyPressforAmp(e, l_nSelStart, textBox_DutyCycle.Text);
                }
                else if (comboBoxEx1.SelectedIndex == EXPRISE || comboBoxEx1.SelectedIndex == EXPDECAY)
                {
                    m_objVUtil.IsValidKeyPressforDampFactor(e, l_nSelStart);
                }
            }
            catch
            {
            }
        }

        private void textBox_DutyCycle_TextChanged(object sender, System.EventArgs e)
        {
            // Editing the duty reruns the rebuild, which applies the Square range check and
            // regenerates Pulse and the exponential shapes.
            this.errorProvider1.SetError(textBox_DutyCycle, "");
            OnItemSelectionChanged();
        }
	}
}
