/*
 * Shows a busy indicator in which a small stretched image slides left and right inside a bordered
 * strip. A background thread loops every 50 ms and posts each 4-pixel move to the UI thread with
 * BeginInvoke. The go flag, flipped by those posted moves at either edge, picks the direction.
 * Setting Visible or Enabled to true puts the image back at the left edge and starts the thread,
 * and setting either to false stops it. None of this runs while the control is sited on a design
 * surface.
 */
namespace ZenbeNia.Ord.Control
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// 进度条.
    /// </summary>
    public class ProgressBarEx : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 线程.
        /// </summary>
        private Thread t;

        /// <summary>
        /// 容器.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 进度图片.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// 是否向右移动.
        /// </summary>
        private bool go = true;

        /// <summary>
        /// 委托.
        /// </summary>
        private delegate void ChangeProgressHandler();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressBarEx"/> class.
        /// 构造方法.
        /// </summary>
        public ProgressBarEx()
        {
            InitializeComponent();
            // InitializeComponent has already set Enabled to false, which hides the image. Hiding
            // the control as well leaves the indicator idle until a caller shows or enables it.
            Visible = false; 
        }

        /// <summary>
        /// 进度条运行.
        /// </summary>
        private void ProgressGo()
        {
            while (true)    // 总是运行直至进程被中断
            {
                if (!this.IsHandleCreated)
                {
                    // BeginInvoke needs the window handle, which exists only once the control is shown.
                }
                else if (this.go)
                {
                    BeginInvoke(new ChangeProgressHandler(delegate
                    {
                        this.pictureBox1.Left = this.pictureBox1.Left + 4;
                        // Traced for a client width of 126: the 49-pixel image starts at Left 0
                        // and reaches Left 80, Right 129 on the 20th move, which turns it back.
                        // One pass takes about a second.
                        if (this.pictureBox1.Right >= this.ClientSize.Width)
                        {
                            this.go = false;
                        }
                    }));
                }
                else
                {
                    BeginInvoke(new ChangeProgressHandler(delegate
                    {
                        this.pictureBox1.Left = this.pictureBox1.Left - 4;
                        // Once Left reaches 0 or less, the next posted move heads right again.
                        if (this.pictureBox1.Left <= 0)
                        {
                            this.go = true;
                        }
                    }));
                }

                // The 50 ms pause sets the pace of the animation and spaces the posted moves.
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// 启动线程.
        /// </summary>
        private void StartThread()
        {
            // Only one animation thread exists at a time, so enabling and showing the control
            // starts a single loop.
            if (t == null)
            {
                t = new Thread(new ThreadStart(ProgressGo));
                t.IsBackground = true;  // 后台线程
                t.Start();
            }
        }

        /// <summary>
        /// 停止线程.
        /// </summary>
        private void StopThread()
        {
            if (t != null)
            {
                t.Abort();  // 需要时停止进度条线程
                // Clearing the field lets a later StartThread create a fresh thread.
                t = null;
            }
        }

        /// <summary>
        /// 是否启动.
        /// </summary>
        public new bool Enabled
        {
            get
            {
                return base.Enabled;
            }

            set
            {
                base.Enabled = value;
                // Site is null at run time and set on a designer, so the animation never starts in
                // design view.
                if (this.Site == null)
                {
                    if (value == true)
                    {
                        this.pictureBox1.Left = 0;
                        this.pictureBox1.Visible = true;
                        this.StartThread();
                    }
                    else
                    {
                        // Disabling also hides the image, whereas setting Visible to false only
                        // stops the thread.
                        this.pictureBox1.Visible = false;
                        this.StopThread();
                    }
                }
            }
        }

        /// <summary>
        /// 是否显示.
        /// </summary>
        public new bool Visible
        {
            get
            {
                return base.Visible;
            }

            set
            {
                base.Visible = value;
                if (this.Site == null)
                {
                    if (value == true)
                    {
                        this.pictureBox1.Left = 0;
                        if (this.pictureBox1.Visible == false)
                        {
                            this.pictureBox1.Visible = true;
                        }

                        this.StartThread();
                    }
                    else
                    {
                        this.StopThread();
                    }
                }
            }
        }

        /// <summary>
        /// 清除组件.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Stops the animation thread whether or not disposing is true, so no more moves are
            // posted to the disposed control.
            this.StopThread();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressBarEx));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();

            // pictureBox1
            this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.pictureBox1.Image = (System.Drawing.Image)resources.GetObject("pictureBox1.Image");
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(49, 15);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;

            // ProgressBarEx
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.pictureBox1);
            this.Enabled = false;
            this.Name = "ProgressBarEx";
            this.Size = new System.Drawing.Size(130, 15);
            this.ResumeLayout(false);
        }
    }
}
