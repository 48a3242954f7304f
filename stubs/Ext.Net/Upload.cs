// Ext.NET stand-in: file upload fields. Files are posted as multipart form data under the field's ID.
using System;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Ext.Net
{
    public partial class FileUploadField : TextField
    {
        public HttpPostedFile PostedFile
        {
            get { return HttpContext.Current.Request.Files[UniqueID]; }
        }

        public bool HasFile
        {
            get { return PostedFile != null && PostedFile.ContentLength > 0; }
        }

        /// <summary>
        /// This stub writes a plain file input element into the page, while Ext.NET builds its
        /// upload field in the browser from a script configuration.
        /// </summary>
        protected override void RenderInput(HtmlTextWriter writer)
        {
            AddInputAttributes(writer);
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "file");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }

    public partial class FileUploadEventArgs : EventArgs
    {
        public HttpPostedFile PostedFile { get; set; }

        public string FileName
        {
            get { return PostedFile == null ? null : PostedFile.FileName; }
        }
    }

    public delegate void FileUploadEventHandler(object sender, FileUploadEventArgs e);

    /// <summary>Uploads several files: DirectEvent "FileUpload" raises FileUpload once per posted file.</summary>
    public partial class MultiUpload : FileUploadField
    {
        public event FileUploadEventHandler FileUpload;

        public override void FireDirectEvent(string name, DirectEventArgs e)
        {
            if (name != "FileUpload" || FileUpload == null)
            {
                base.FireDirectEvent(name, e);
                return;
            }
            HttpFileCollection files = HttpContext.Current.Request.Files;
            for (int i = 0; i < files.Count; i++)
                if (files.AllKeys[i] == UniqueID) FileUpload(this, new FileUploadEventArgs { PostedFile = files[i] });
        }
    }
}
