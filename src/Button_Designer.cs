/*
 * Designer half of Button: InitializeComponent creates the components container, and Dispose
 * releases it only when disposing is true, before passing on to the base Dispose.
 */
namespace Framework.UIComponent
{
    partial class Button
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
