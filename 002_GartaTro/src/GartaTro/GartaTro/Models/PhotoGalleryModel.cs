using System;
using System.Collections.ObjectModel;

namespace GartaTro.Models
{
    /// <summary>
    /// What a tapped photo of a traceability row hands to its command.
    /// </summary>
    public class PhotoGalleryModel
    {
        public ObservableCollection<PhotoData> PhotoDataList { get; set; }

        public PhotoData SelectedPhoto { get; set; }

        public int SelectedIndex { get; set; }

        public bool IsDownloaded { get; set; }

        public Action<string> OnDownloadComplete { get; set; }
    }
}
