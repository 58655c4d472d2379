/*
 * Bundles a fill picker (FillControl) and an opacity picker (OpacityControl) into one property
 * panel. Fill and Opacity pass straight through to the two pickers, and their ImageSelected,
 * FillChanged and OpacityChanged events are raised again as this panel's own. Setting Fill first
 * switches the fill picker to a type chosen from the value's runtime type, then stores the value.
 * The three flags are plain auto-properties that only take effect when Update runs. OnInitialized
 * runs Update once after wiring the handlers, so a flag changed later needs another Update call.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;

namespace BelraRio.Properties
{
    /// <summary>
    /// FillPropertyControl.xaml 的交互逻辑
    /// </summary>
    public partial class FillPropertyControl
    {
        #region properties

        /// <summary>
        /// fill
        /// </summary>
        public object Fill
        {
            get
            {
                return this.FillControl.Fill;
            }
            set
            {
                // Select runs before the assignment, so the fill type shown is chosen from the
                // incoming value; a LinearGradientBrush, for example, selects "Linear".
                Select(value);
                this.FillControl.Fill = value;
            }
        }

        /// <summary>
        /// Opacity
        /// </summary>
        public double Opacity
        {
            get
            {
                return this.OpacityControl.Opacity;
            }
            set
            {
                this.OpacityControl.Opacity = value;
            }
        }

        /// <summary>
        /// 填充是否可用
        /// </summary>
        public bool IsFillEnabled
        {
            // Raises no change notification and is read only by Update, so a new value appears
            // only after Update is called.
            get;
            set;
        }

        /// <summary>
        /// 透明度是否可用
        /// </summary>
        public bool IsOpacityEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// 是否可以更改填充类型
        /// </summary>
        public bool CanChangeFillType
        {
            get;
            set;
        }
        #endregion

        #region constructor

        public FillPropertyControl()
        {
            InitializeComponent();
        }
        #endregion

        #region event

        /// <summary>
        /// 选择图片时触发
        /// </summary>
        public event System.EventHandler ImageSelected;

        /// <summary>
        /// 填充发生改变
        /// </summary>
        public event System.EventHandler FillChanged;

        /// <summary>
        /// 透明度发生改变
        /// </summary>
        public event System.EventHandler OpacityChanged;

        #endregion

        #region Overrides

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            this.FillControl.SetCanSelectNone(true);
            this.FillControl.ImageSelected += new System.EventHandler(OnImageSelected);
            this.FillControl.FillChanged += new System.EventHandler(OnFillChanged);
            this.OpacityControl.OpacityChanged += new EventHandler(OnOpacityChanged);

            // The base call has already marked the control initialized, so this Update passes its
            // IsInitialized check and applies flag values set beforehand, such as those from XAML.
            Update();
        }

        #endregion

        /// <summary>
        /// 刷新界面
        /// </summary>
        public void Update()
        {
            // Does nothing until initialized, because OnInitialized will run it then anyway.
            if (this.IsInitialized)
            {
                // Each title hides together with its picker, and Collapsed also frees their layout
                // space.
                this.FillTitle.Visibility = this.FillControl.Visibility = this.IsFillEnabled ? Visibility.Visible : Visibility.Collapsed;
                this.OpacityTitle.Visibility = this.OpacityControl.Visibility = this.IsOpacityEnabled ? Visibility.Visible : Visibility.Collapsed;

                this.FillControl.SetCanChangeFillType(this.CanChangeFillType);
            }
        }

        /// <summary>
        /// Maps the runtime type of a fill value to a fill type name. The brush classes tested are
        /// distinct, so at most one check matches. A string maps to "Pattern", and null or any
        /// other type, such as a DrawingBrush, falls back to "Solid".
        /// </summary>
        private void Select(object b)
        {
            string type = string.Empty;
            if (b is System.Windows.Media.SolidColorBrush)
            {
                type = "Solid";
            }

            if (b is System.Windows.Media.LinearGradientBrush)
            {
                type = "Linear";
            }

            if (b is System.Windows.Media.RadialGradientBrush)
            {
                type = "Radial";
            }

            if (b is System.Windows.Media.ImageBrush)
            {
                type = "Image";
            }

            if (b is string)
            {
                type = "Pattern";
            }

            if (string.IsNullOrEmpty(type))
            {
                type = "Solid";
            }

            this.FillControl.Select(type);
        }


        /// <summary>
        /// Re-raises with the original sender, so subscribers receive the inner picker as sender
        /// rather than this panel.
        /// </summary>
        private void OnImageSelected(object sender, EventArgs e)
        {
            if (ImageSelected != null)
            {
                ImageSelected(sender, e);
            }
        }


        private void OnFillChanged(object sender, EventArgs e)
        {
            if (FillChanged != null)
            {
                FillChanged(sender, e);
            }
        }


        private void OnOpacityChanged(object sender, EventArgs e)
        {
            if (OpacityChanged != null)
            {
                OpacityChanged(sender, e);
            }
        }
    }
}
