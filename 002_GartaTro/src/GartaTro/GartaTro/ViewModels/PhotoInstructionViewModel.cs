/*
 * Collects photos for an instruction step from the camera or gallery, holding each in ImageList as
 * a base64-encoded PhotoData with a generated file name. ImagePickedCommand checks the count limit
 * and permissions, picks the image, encodes it and adds it on the main thread. PhotoViewCommand
 * opens a preview from the stored base64 data, and PhotoViewDeleteCommand removes an entry after
 * confirmation. SaveData hands the current ImageList to the base SaveLog. DisplayAlert and
 * DisplayAlertAsync are called without null checks, so they must be assigned before any command
 * runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using GartaTro.Commands;
using GartaTro.Extensions;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.Services;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    /// <summary>
    /// ViewModel for Photo Instruction
    /// </summary>
    public class PhotoInstructionViewModel : BaseInstructionViewModel
    {
        private ObservableCollection<PhotoData> imageList;
        /// <summary>
        /// Alert callbacks; the async one returns the bool that decides whether a delete goes
        /// ahead.
        /// </summary>
        public Action<string, string> DisplayAlert;
        public Func<string, string, Task<bool>> DisplayAlertAsync;
        #region Properties

        public ObservableCollection<PhotoData> ImageList
        {
            get => imageList;
            set
            {
                imageList = value;
                NotifyPropertyChanged(nameof(ImageList));
            }
        }
        public ICommand PhotoViewCommand { get; set; }
        public ICommand ImagePickedCommand { get; set; }
        public ICommand PhotoViewDeleteCommand { get; set; }
        #endregion
        public PhotoInstructionViewModel() : base()
        {
            ImageList = new ObservableCollection<PhotoData>();
            ImagePickedCommand = new BlockingUIDelegateCommand<string>(ImagePickedButtonClicked);
            PhotoViewCommand = new BlockingUIDelegateCommand<PhotoData>(PhotoViewClicked);
            PhotoViewDeleteCommand = new BlockingUIDelegateCommand<PhotoData>(PhotoViewDeleteClicked);
        }

        #region Handle executes
        private async Task PhotoViewDeleteClicked(PhotoData photoData)
        {
            // Removal happens only when the confirmation resolves true, and runs on the main
            // thread since the collection raises change notifications.
            if (await DisplayAlertAsync(Strings.Global_Delete, Strings.Global_Delete_Prompt))
            {
                await Device.InvokeOnMainThreadAsync(() =>
                {
                    return ImageList.Remove(photoData);
                });
            }
        }

        private async Task PhotoViewClicked(PhotoData photoData)
        {
            // The stored base64 string is turned back into an ImageSource for the preview; nothing
            // is reloaded from the picked file.
            await Navigator.NavigateToImagePreviewPage(photoData.PhotoBase64Data.GetImageSourceFromBase64String());
        }

        /// <summary>
        /// Method that performs image gallery/camera upload.
        /// </summary>
        private async Task ImagePickedButtonClicked(string buttonName)
        {
            // Count > 2 caps the list at three: with three photos already present, a fourth
            // attempt shows the error and stops before any permission check.
            if (ImageList.Count > 2)
            {
                DisplayAlert(Strings.Global_Error, Strings.PhotoInstruction_ImageCountOutOfBounds);
                return;
            }
            // CrossMedia is initialized before IsCameraAvailable and the pick or take calls are
            // used.
            await CrossMedia.Current.Initialize();
            // Camera and storage permission are both required whichever source is chosen; each is
            // requested only if not already granted.
            PermissionStatus cameraStatus = await CrossPermissions.Current.CheckPermissionStatusAsync<CameraPermission>();
            PermissionStatus readStorageStatus = await CrossPermissions.Current.CheckPermissionStatusAsync<StoragePermission>();

            if (cameraStatus != PermissionStatus.Granted)
            {
                cameraStatus = await CrossPermissions.Current.RequestPermissionAsync<CameraPermission>();
            }

            if (readStorageStatus != PermissionStatus.Granted)
            {
                readStorageStatus = await CrossPermissions.Current.RequestPermissionAsync<StoragePermission>();
            }

            if (cameraStatus != PermissionStatus.Granted || readStorageStatus != PermissionStatus.Granted)
            {
                DisplayAlert(Strings.Global_Error, Strings.Global_PermissionsUnavailable);
                return;
            }

            // The button text is compared case-insensitively to the localized take-photo label;
            // any other value takes the gallery path.
            var filePickResult = buttonName.Equals(Strings.PhotoInstruction_TakePhoto, StringComparison.OrdinalIgnoreCase) ?
                                    await PerformImagePickFromCameraAsync() :
                                    await PerformImagePickFromGalleryAsync();

            // Null covers a cancelled pick and the unsupported cases below, which return null
            // after showing their own alert.
            if (filePickResult == null)
            {
                DisplayAlert(Strings.Global_Error, Strings.PhotoInstruction_NoImagesWereSelected);
                return;
            }

            // The picked stream is read fully into base64, so the image is held in memory rather
            // than referenced by path.
            var Image = new PhotoData
            {
                FileName = GenerateUniqueFileName(),
                PhotoBase64Data = filePickResult.GetStream().GetBase64FromStream()
            };

            // Posted to the main thread without waiting, so the method may finish before the item
            // appears.
            Device.BeginInvokeOnMainThread(() =>
            {
                ImageList.Add(Image);
            });
        }

        /// <summary>
        /// Clicks image using camera
        /// </summary>
        private async Task<MediaFile> PerformImagePickFromCameraAsync()
        {
            // Both a camera and photo capture support are needed; otherwise the permissions alert
            // is shown and null is returned.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                DisplayAlert(Strings.Global_Error, Strings.Global_PermissionsUnavailable);
                return null;
            }
            // Photos are taken at medium size with the shared compression setting and saved under
            // the configured directory and default name.
            return await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions()
            {
                Directory = GlobalConstants.MediaSaveDirectory,
                Name = GlobalConstants.MediaDefaultName,
                PhotoSize = PhotoSize.Medium,
                CompressionQuality = GlobalConstants.CompressionConstant
            });
        }

        /// <summary>
        /// Picks image from Collection
        /// </summary>
        private async Task<MediaFile> PerformImagePickFromGalleryAsync()
        {
            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                DisplayAlert(Strings.Global_Error, Strings.Global_PermissionsUnavailable);
                return null;
            }
            return await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
            {
                PhotoSize = PhotoSize.Medium,
                CompressionQuality = GlobalConstants.CompressionConstant
            });
        }

        /// <summary>
        /// The name is ImageConstant, a new GUID, HyphenConstant, the current tick count and
        /// JpegExtension; the GUID alone keeps names distinct between calls.
        /// </summary>
        private string GenerateUniqueFileName()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append(GlobalConstants.ImageConstant);
            stringBuilder.Append(Guid.NewGuid().ToString());
            stringBuilder.Append(GlobalConstants.HyphenConstant);
            stringBuilder.Append(DateTime.Now.Ticks);
            stringBuilder.Append(GlobalConstants.JpegExtension);
            return stringBuilder.ToString();
        }

        #endregion

        /// <summary>
        /// Saves the image list to the log
        /// </summary>
        public void SaveData()
        {
            SaveLog(ImageList);
        }
    }

}
