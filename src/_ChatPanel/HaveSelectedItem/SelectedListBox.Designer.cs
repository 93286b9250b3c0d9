namespace _ChatPanel.HaveSelectedItem
{
    /// <summary>
    /// partial class,other dealing with mouse event
    /// </summary>
    public partial class SelectedListBox
    {
        /// <summary>
        /// container
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region dispose
        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing">whether or not disposing is true</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
