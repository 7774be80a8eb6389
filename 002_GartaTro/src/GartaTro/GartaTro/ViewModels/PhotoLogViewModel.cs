/*
 * Shows a list of photo file names as tiles, each starting with a download-icon placeholder and
 * filled with the real image once it is available. GetAllImages builds the tiles and fills those
 * whose base64 data is already in PhotoDbService. Tapping a tile either previews a downloaded
 * image or fetches it through cacheProxy. After any fill, UpdateList swaps in a fresh collection
 * holding the same items. ViewHeight is set to half the device width.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GartaTro.Cache;
using GartaTro.Commands;
using GartaTro.Extensions;
using GartaTro.Logger;
using GartaTro.Models;
using GartaTro.Services;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    public class PhotoLogViewModel : BaseInstructionViewModel
    {
        #region fields

        private double viewHeight;
        private readonly ILoggerService logService;
        private ObservableCollection<PhotoLogDisplayModel> imageList;
        private readonly ICacheProxy cacheProxy;
        private PhotoDbService photoDb;

        #endregion
        #region properties
        public ICommand PhotoViewCommand { get; set; }
        public ObservableCollection<PhotoLogDisplayModel> ImageList
        {
            get => imageList;
            set
            {
                imageList = value;
                NotifyPropertyChanged(nameof(ImageList));
            }
        }

        public double ViewHeight
        {
            get => viewHeight;
            set
            {
                viewHeight = value;
                NotifyPropertyChanged(nameof(ViewHeight));
            }
        }
        #endregion
        public PhotoLogViewModel(ILoggerService logService, ICacheProxy cache, PhotoDbService photoDb)
        {
            // Half of App.Instance.DeviceWidth; a width of 400 gives 200.
            ViewHeight = (double)App.Instance?.DeviceWidth / 2;
            PhotoViewCommand = new BlockingUIDelegateCommand<PhotoLogDisplayModel>(ViewPhoto);
            this.logService = logService;
            cacheProxy = cache;
            this.photoDb = photoDb;
            ImageList = new ObservableCollection<PhotoLogDisplayModel>();
        }

        internal void GetAllImages(IList<string> fileNames)
        {
            // Null or empty input leaves ImageList as the empty collection from the constructor
            // and never shows the loader.
            if (fileNames.IsNullOrEmpty())
            {
                return;
            }
            App.Instance.IsLoaderVisible = true;
            try
            {
                // Every name first gets a placeholder tile marked not downloaded, in the order
                // given.
                ImageList = fileNames.Select(x => new PhotoLogDisplayModel()
                {
                    FileName = x,
                    Photo = ImageSource.FromResource(PngConstants.DownloadIcon),
                    IsDownloaded = false
                }).ToObservable();
                // Only names found locally come back; each is matched to its tile by exact
                // FileName, and blank base64 data leaves the placeholder in place.
                var allPhotosFromDb = photoDb.GetPhotos(fileNames.ToList());

                allPhotosFromDb?.ForEach(x =>
                {
                    var fetchedImageFromDisk = ImageList.FirstOrDefault(i => i.FileName.Equals(x.FileName));
                    if (fetchedImageFromDisk != null && !string.IsNullOrWhiteSpace(x.PhotoBase64Data))
                    {
                        // Clearing Photo first raises a separate change to null before the new
                        // source is set.
                        fetchedImageFromDisk.Photo = null;
                        fetchedImageFromDisk.Photo = x.PhotoBase64Data.GetImageSourceFromBase64String();
                        fetchedImageFromDisk.IsDownloaded = true;
                    } 
                });

                // The list is rebuilt only when the database returned at least one row; the
                // finally block hides the loader whether or not loading threw.
                if (allPhotosFromDb != null && !allPhotosFromDb.IsNullOrEmpty())
                {
                    UpdateList();
                }
            }
            catch (Exception e)
            {
                logService.LogException(e);
            }
            finally
            {
                App.Instance.IsLoaderVisible = false;
            }
        }

        private async Task ViewPhoto(PhotoLogDisplayModel selectedItem)
        {
            // Downloaded tiles open the preview, others start a download, and a null selection
            // does nothing.
            if (selectedItem != null && selectedItem.IsDownloaded)
            {
                await Navigator.NavigateToImagePreviewPage(selectedItem.Photo);
            }
            else if (selectedItem != null)
            {
                await DownloadPhoto(selectedItem);
            }
        }

        private async Task DownloadPhoto(PhotoLogDisplayModel photoModel)
        {
            ResponseModel<PhotoData> photoRetrieved;
            // The loader covers only the fetch; an exception still hides it and then propagates
            // out of the command, since nothing here catches it.
            App.Instance.IsLoaderVisible = true;
            try
            {
                photoRetrieved = await cacheProxy.FetchPhotoItemAsync(photoModel.FileName, photoModel.FileName);
            }
            finally
            {
                App.Instance.IsLoaderVisible = false;
            }
            if (photoRetrieved != null && photoRetrieved.IsSuccess && photoRetrieved.Data != null)
            {
                var imageDisplay = imageList.FirstOrDefault(i => i.FileName.Equals(photoModel.FileName));
                if (imageDisplay != null)
                {
                    imageDisplay.Photo = null;
                    imageDisplay.Photo = photoRetrieved.Data.PhotoBase64Data?.GetImageSourceFromBase64String();
                    // The tile counts as downloaded only if real data came back, so an empty
                    // result keeps it tappable for another download.
                    imageDisplay.IsDownloaded = !string.IsNullOrWhiteSpace(photoRetrieved.Data.PhotoBase64Data);
                }
                UpdateList();
            }
        }

        /// <summary>
        /// Copies the current items, clears the old collection and assigns a new one built from the
        /// copy, all on the main thread; the returned task is not awaited, so callers continue
        /// before the swap.
        /// </summary>
        private void UpdateList()
        {
            Device.InvokeOnMainThreadAsync(() =>
            {
                var list = new List<PhotoLogDisplayModel>(imageList);
                ImageList.Clear();
                ImageList = list.ToObservable();
            });
        }
    }

    /// <summary>
    /// Per-tile state: Photo and IsDownloaded raise change notifications, while FileName does not
    /// and serves as the key for matching fetched data to tiles.
    /// </summary>
    public class PhotoLogDisplayModel : BaseNotifyPropertyChanged
    {
        private ImageSource photo;

        private bool isDownloaded;

        public bool IsDownloaded
        {
            get => isDownloaded;
            set
            {
                isDownloaded = value;
                NotifyPropertyChanged(nameof(IsDownloaded));
            }
        }

        public ImageSource Photo
        {
            get => photo;
            set
            {
                photo = value;
                NotifyPropertyChanged(nameof(Photo));
            }
        }

        public string FileName { get; set; }
    }
}
