/*
 * Has no logic of its own beyond loading its markup and applying its template as soon as it is
 * initialized.
 */
using System;
using System.Windows;

namespace BelraRio.Properties
{
    /// <summary>
    /// OpacityIconControl.xaml 的交互逻辑
    /// </summary>
    public partial class OpacityIconControl
    {
        #region creator

        public OpacityIconControl()
        {
            InitializeComponent();

        }

        #endregion



        #region override

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.ApplyTemplate();
        }
        #endregion

    }
}
