/*
 * Backs a traceability step that has a tab of new products from the context and a tab of existing
 * traceability records. Setting CurrentStatus decides whether the tabs show, can force a tab, and
 * refilters the existing records. Changing the tab updates the instruction's existing flag, pushes
 * new header text through a callback, and clears every selection flag. Selecting an item marks it,
 * stamps it with the current status and moves to the next page, and SaveData then logs it. Tapping
 * a photo either downloads it into the matching record or opens the gallery preview.
 */
using GartaTro.Cache;
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms.Internals;

namespace GartaTro.ViewModels
{
    public class TraceabilityViewModel : BaseInstructionViewModel
    {
        #region Private Members
        private ObservableCollection<Product> newList;
        private readonly ICacheProxy cacheProxy;
        private int selectedTabIndex;
        private bool shouldShowTab;
        private TraceabilityStatus? currentStatus;
        private List<Product> newDummyList;
        private readonly ContextHolder contextHolder;
        private string traceabilityHeaderText;
        private ObservableCollection<Traceability> existingList = new ObservableCollection<Traceability>();
        private List<Traceability> existingDummyList = new List<Traceability>();
        #endregion

        #region Public Properties

        /// <summary>
        /// Holds either a Product or a Traceability, depending on the tab the selection came from.
        /// </summary>
        internal object selectedItem;

        public string TraceabilityHeaderText { get => traceabilityHeaderText; set { traceabilityHeaderText = value; NotifyPropertyChanged(nameof(TraceabilityHeaderText)); } }

        /// <summary>
        /// Invoked with no null check on selection, so it must be set before the first selection.
        /// </summary>
        internal Action GoToNextPage;
        public Action<string> ChangedHeaderText;

        /// <summary>
        /// Opening hides the tabs and forces the new tab (0). Closing hides them and forces the
        /// existing tab (1). Freezing, Defrosting and any other value show the tabs and keep the
        /// current index. Every assignment then refilters the existing list.
        /// </summary>
        public TraceabilityStatus? CurrentStatus
        {
            get
            {
                return currentStatus;
            }

            set
            {
                currentStatus = value;
                switch (value)
                {
                    case TraceabilityStatus.Opening:
                        ShouldShowTab = false;
                        SelectedTabIndex = 0;
                        break;
                    case TraceabilityStatus.Freezing:
                        // go to New + Existing Tab
                        ShouldShowTab = true;
                        break;
                    case TraceabilityStatus.Defrosting:
                        // go to New + Existing Tab
                        ShouldShowTab = true;
                        break;
                    case TraceabilityStatus.Closing:
                        ShouldShowTab = false;
                        //should go to existing tab
                        SelectedTabIndex = 1;
                        break;
                    default:
                        ShouldShowTab = true;
                        break;
                }
                SortExistingData();
            }
        }

        public ObservableCollection<Product> NewList { get => newList; set { newList = value; NotifyPropertyChanged(nameof(NewList)); } }
        public List<Product> NewDummyList { get => newDummyList; set { newDummyList = value; NotifyPropertyChanged(nameof(NewDummyList)); } }
        public ObservableCollection<Traceability> ExistingList { get => existingList; set { existingList = value; NotifyPropertyChanged(nameof(ExistingList)); } }

        public List<Traceability> ExistingDummyList { get => existingDummyList; set { existingDummyList = value; NotifyPropertyChanged(nameof(ExistingDummyList)); } }

        /// <summary>
        /// Index 0 means the new tab; any other value counts as existing. The instruction flag and
        /// the header callback run only once CurrentInstruction is set, but selections are cleared
        /// on every assignment.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return selectedTabIndex;
            }

            set
            {
                selectedTabIndex = value;                
                if (CurrentInstruction!=null)
                {
                    CurrentInstruction.IsExistingTraceability = selectedTabIndex == 0 ? false : true;
                    // The header callback gets the instruction's Message for tab 0 and its
                    // ExistingMessage otherwise.
                    ChangedHeaderText?.Invoke(selectedTabIndex == 0 ? CurrentInstruction.Message : CurrentInstruction.ExistingMessage);
                }
                ClearSelections();
                NotifyPropertyChanged(nameof(SelectedTabIndex));
            }
        }

        public ICommand ItemSelectedCommand { get; set; }
        public bool ShouldShowTab { get => shouldShowTab; set { shouldShowTab = value; NotifyPropertyChanged(nameof(ShouldShowTab)); } }
        public ICommand PhotoTappedCommand { get; set; }

        #endregion

        #region constructor
        public TraceabilityViewModel(ContextHolder contextHolder, ICacheProxy cacheProxy)
        {
            this.contextHolder = contextHolder;
            this.cacheProxy = cacheProxy;

            // Both lists start from the same context products: NewList as a bindable collection,
            // NewDummyList as a plain list.
            NewDummyList = contextHolder.Products.ToList();
            NewList = contextHolder.Products.ToObservable();
            ItemSelectedCommand = new BlockingUIDelegateCommand<object>(ExecuteItemSelected);
            PhotoTappedCommand = new BlockingUIDelegateCommand<PhotoGalleryModel>(PhotoTapped);
        }

        /// <summary>
        /// An undownloaded photo is fetched with its file name passed as both arguments.
        /// IsDownloaded becomes true only on success, and the data is copied into the first
        /// existing record holding a photo with that file name. OnDownloadComplete receives the
        /// image data, or null on failure. An already downloaded photo with a non-empty list opens
        /// the preview at SelectedIndex. A photo that is not downloaded and has no SelectedPhoto
        /// does nothing.
        /// </summary>
        private async Task PhotoTapped(PhotoGalleryModel galleryModel)
        {
            if (galleryModel != null && galleryModel.IsDownloaded == false)
            {
                if (galleryModel.SelectedPhoto != null)
                {
                    // The loader stays up while the fetch runs and is hidden after the completion
                    // callback.
                    App.Instance.IsLoaderVisible = true;
                    var response = await cacheProxy.FetchPhotoItemAsync(galleryModel.SelectedPhoto.FileName, galleryModel.SelectedPhoto.FileName);
                    galleryModel.IsDownloaded = response?.IsSuccess ?? false;
                    if (response != null && response.IsSuccess && response.Data != null)
                    {
                        foreach (var item in ExistingList)
                        {
                            var photo = item.PhotoDataList?.FirstOrDefault(x => x.FileName.Equals(galleryModel.SelectedPhoto.FileName));
                            if (photo != null)
                            {
                                photo.PhotoBase64Data = response.Data.PhotoBase64Data;
                                break;
                            }
                        }
                    }
                    galleryModel.OnDownloadComplete?.Invoke(response?.Data?.PhotoBase64Data);
                    App.Instance.IsLoaderVisible = false;
                }
            }
            else if (galleryModel != null && !galleryModel.PhotoDataList.IsNullOrEmpty())
            {
                await Services.Navigator.NavigateToGalleryPreviewPage(galleryModel.PhotoDataList.ToList(), galleryModel.SelectedIndex);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// Chooses which existing records may move on under the current status. Opening and the
        /// default case, which covers Closing and null, keep everything except Closing. Freezing
        /// keeps only Opening records, and Defrosting keeps only Freezing records.
        /// ExistingDummyList holds the filtered records in source order, while ExistingList holds
        /// them newest CreatedOn first.
        /// </summary>
        private void SortExistingData()
        {
            switch (CurrentStatus)
            {
                case TraceabilityStatus.Opening:
                    ExistingDummyList = contextHolder.Traceabilities?.Where(x => x.TraceabilityStatusID != TraceabilityStatus.Closing)?.ToList();
                    ExistingList = ExistingDummyList?.OrderByDescending(a => a.CreatedOn)?.ToObservable();
                    break;
                case TraceabilityStatus.Freezing:
                    ExistingDummyList = contextHolder.Traceabilities?.Where(x => x.TraceabilityStatusID == TraceabilityStatus.Opening)?.ToList();
                    ExistingList = ExistingDummyList?.OrderByDescending(a => a.CreatedOn)?.ToObservable();
                    break;
                case TraceabilityStatus.Defrosting:
                    ExistingDummyList = contextHolder.Traceabilities?.Where(x => x.TraceabilityStatusID == TraceabilityStatus.Freezing)?.ToList();
                    ExistingList = ExistingDummyList?.OrderByDescending(a => a.CreatedOn)?.ToObservable();
                    break;
                default:
                    ExistingDummyList = contextHolder.Traceabilities?.Where(x => x.TraceabilityStatusID != (TraceabilityStatus.Closing))?.ToList();
                    ExistingList = ExistingDummyList?.OrderByDescending(a => a.CreatedOn)?.ToObservable();
                    break;
            }
            // Each record's title is set to its product name so both tabs show the same kind of
            // label.
            ExistingList?.ToList()?.ForEach(item => item.Title = item.ProductName);
        }

        private async Task ExecuteItemSelected(object arg)
        {
            selectedItem = arg;
            SetSelectedItem(selectedItem);
            GoToNextPage.Invoke();
        }

        /// <summary>
        /// Clears selection flags on the new list, the existing list and the context's records, so
        /// no stale mark survives a tab change or a new selection.
        /// </summary>
        private void ClearSelections()
        {
            NewList?.ToList()?.ForEach(x => x.IsCellItemSelected = false);
            ExistingList?.ForEach(x => x.IsCellItemSelected = false);
            contextHolder?.Traceabilities?.ForEach(x => x.IsCellItemSelected = false);
        }

        /// <summary>
        /// A Product gets the current status as its Status, and a Traceability gets it as
        /// NewTraceabilityStatusId. When CurrentStatus is null, either one gets the enum's default
        /// value.
        /// </summary>
        private void SetSelectedItem(object selectedItem)
        {
            ClearSelections();
            if (selectedItem is Product product)
            {
                product.IsCellItemSelected = true;
                product.Status = CurrentStatus.GetValueOrDefault();
            }
            else if (selectedItem is Traceability traceability)
            {
                traceability.IsCellItemSelected = true;
                traceability.NewTraceabilityStatusId = CurrentStatus.GetValueOrDefault();
            }
        }
        #endregion

        #region public methods
        /// <summary>
        /// Logs whatever item was last selected, a Product or a Traceability, or null if nothing
        /// was selected.
        /// </summary>
        internal void SaveData()
        {
            SaveLog(selectedItem);
        }
        #endregion
    }
}
