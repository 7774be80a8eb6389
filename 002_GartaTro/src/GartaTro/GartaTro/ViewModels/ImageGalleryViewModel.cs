using GartaTro.Models;
using System.Collections.Generic;

namespace GartaTro.ViewModels
{
    #region Image Gallery View Model

    // ImageGalleryViewModel is a view model for the Image Gallery Page
    // Keeps a list of photo objects, the current position and the scale
    public class ImageGalleryViewModel : BaseViewModel
    {
        #region Property region
        private int currentPosition;
        private double scale;

        public List<PhotoData> PhotoViewerList { get; set; }

        public double Scale
        {
            get => scale;
            set
            {
                scale = value;
                NotifyPropertyChanged(nameof(Scale));
            }
        }

        public int CurrentPosition
        {
            get => currentPosition;
            set
            {
                currentPosition = value;
                NotifyPropertyChanged(nameof(CurrentPosition));
            }
        }
        #endregion

        /// <summary>
        /// The list is stored by reference, not copied. The position is not checked, so callers
        /// must pass an index inside PhotoViewerList. Scale stays 0 until set.
        /// </summary>
        public ImageGalleryViewModel(List<PhotoData> photoDatas, int currentPosition)
        {
            PhotoViewerList = photoDatas;
            CurrentPosition = currentPosition;
        }
    }
    #endregion
}
