/*
 * Keeps a table of image records, shown both in a grid and in a card of bound editors. The base
 * form calls the initialization hooks, which attach the data source, grid view and quick search
 * field, then load the rows. Each time the current row changes, its stored bytes are decoded into
 * the picture editor, and each new row gets a Guid key. In edit mode, double-clicking the picture
 * loads a file, stores it as PNG bytes with its SHA-1 hash, width and height, then commits the
 * row.
 */
using System;
using System.Windows.Forms;
using Furious.Data;
using System.Drawing;
using System.IO;
using Selvirio.UI.Properties;
using System.Data;
using System.Security.Cryptography;

namespace Selvirio.UI
{
    /// <summary>
    /// 图像资源
    /// </summary>
    public partial class ImageSourceForm : DocumentBase
    {
        public ImageSourceForm()
        {
            InitializeComponent(); 
        }

        protected override void OnInitializationDataSources()
        {
            base.OnInitializationDataSources();
            // Gives the designer-built source its database access before it becomes the master
            // source, which the later reload in OnInitialization relies on.
            dsMaster.DbAccess = ProxyFactory.ResolveProxy<ISingleDbAccess>();
            MasterSource = dsMaster;
        }

        protected override void OnInitializationDataGrids()
        {
            base.OnInitializationDataGrids();
            MasterGridView = gvMaster;
        }

        public override void OnInitializationRegisterSearchFields()
        {
            base.OnInitializationRegisterSearchFields();
            searchPanel.RegisterQuickSearchFields("FImageKey");
        }

        protected override void OnInitialization()
        {
            base.OnInitialization();
            MasterSource.ReloadRecords();
            // The filter is built in code so the first entry's label comes from resources; each
            // "label|patterns" pair is one choice in the dialog.
            openFileDialog.Filter = Resources.ImageSourceForm_AllImageFormat + " (*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.ico)|*.bmp;*.jpg;*.jpeg;*.gif;*.png;*.tif;*.ico|Bitmaps(*.bmp)|*.bmp|GIFs (*.gif)|*.gif|JPEGs (*.jpg)|*.jpg;*.jpeg|PNGs (*.png)|*.png|TIFs (*.tif)|*.tif|Icon (*.ico)|*.ico"; 
        }

        private void ReLoadImage()
        {
            // A missing row, a null image value or a detached new row clears the picture rather
            // than decoding bytes.
            if (dsMaster.CurrentRowView == null || dsMaster.CurrentRowView["FImage"] == DBNull.Value || dsMaster.CurrentRowView.Row.RowState ==DataRowState.Detached )
            {
                pictureEdit1.Image = null;
                return;
            }
            // Image.FromStream needs its stream to stay open for the life of the image, so
            // the stream is left open here for later saves or redraws of that image.
            MemoryStream ms = new MemoryStream((byte[])dsMaster.CurrentRowView["FImage"]);
            pictureEdit1.Image = Image.FromStream(ms);
        }

        protected override void OnMasterCurrentChanged(object sender, EventArgs e)
        {
            base.OnMasterCurrentChanged(sender, e);
            ReLoadImage();
        }

        protected override void OnMasterTableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            base.OnMasterTableNewRow(sender, e);
            // FRowID is the source's primary column, so every new row gets a fresh Guid before
            // anything is typed.
            e.Row["FRowID"] = Guid.NewGuid();
        }

        public byte[] CalcHashcode(Image image)
        {
            // The hash covers the image re-encoded as PNG, not the chosen file's own bytes.
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                SHA1 sha = HashAlgorithm.Create("sha1") as SHA1;
                return sha.ComputeHash(ms.ToArray());
            }
        }

        private void PictureEdit1PropertiesDoubleClick(object sender, EventArgs e)
        {
            // Outside edit mode, or when the dialog is cancelled, the row is left unchanged.
            if (EditMode && openFileDialog.ShowDialog() == DialogResult.OK)
            {
                Image image = Image.FromFile(openFileDialog.FileName);
                dsMaster.CurrentRowView["FHashcode"] = CalcHashcode( image  );
                dsMaster.CurrentRowView["FWidth"] = image.Width;
                dsMaster.CurrentRowView["FHeight"] = image.Height;
                using( MemoryStream ms = new MemoryStream())
                {
                    // Saved as PNG whatever the file's format, so the stored bytes match the bytes
                    // that were hashed.
                    image.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    dsMaster.CurrentRowView["FImage"] = ms.ToArray();
                } 
                // The row is committed and the bound editors refreshed, and the loaded image is
                // shown as it is instead of being decoded again.
                dsMaster.CurrentRowView.EndEdit();
                dsMaster.ResetCurrentItem();
                pictureEdit1.Image = image;
            } 
        }
    }
}
