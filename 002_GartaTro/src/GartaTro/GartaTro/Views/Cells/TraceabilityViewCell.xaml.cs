/*
 * Shows one traceability entry in a list as an icon, a title, a subtitle, optional OUBD and batch
 * labels, and a row of round photo thumbnails. Each bindable property's change callback writes the
 * new value straight into a named child control from the XAML, turning null into an empty string.
 * The OUBD and batch labels are shown only when their text is not blank. Setting PhotoList
 * rebuilds the thumbnail row, and tapping a thumbnail wraps the list, the tapped photo and its
 * index in a PhotoGalleryModel for PhotoCommand. For a photo with no base64 data, the thumbnail
 * shows a loading state until the model's OnDownloadComplete callback hands back data.
 */
using System;
using System.Collections.ObjectModel;
using GartaTro.Extensions;
using GartaTro.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TraceabilityViewCell : BaseViewCell
    {
        /// <summary>
        /// Serves as the requested width and height and also as the decode size, so each thumbnail
        /// is decoded at the size it is shown rather than at full resolution.
        /// </summary>
        private const int photoDimension = 55;

        public static readonly BindableProperty TraceabilityTypeIconSourceProperty =
            BindableProperty.Create(
                "TraceabilityTypeIconSource",
                typeof(string),
                typeof(TraceabilityViewCell),
                default(string),
                BindingMode.OneWay,
                null,
                TraceabilityTypeIconSourceChanged);
        public static readonly BindableProperty TitleTextProperty =
            BindableProperty.Create(
                "TitleText",
                typeof(string),
                typeof(TraceabilityViewCell),
                default(string),
                BindingMode.OneWay,
                null,
                TitleTextChange);

        public static readonly BindableProperty SubTitleTextProperty =
            BindableProperty.Create(
                "SubTitleText",
                typeof(string),
                typeof(TraceabilityViewCell),
                default(string),
                BindingMode.OneWay,
                null,
                SubTitleTextChange);

        /// <summary>
        /// Besides its change callback, this property has a default value creator that hides the
        /// label, so a cell that never gets an OUBD shows no empty label.
        /// </summary>
        public static readonly BindableProperty OUBDProperty =
            BindableProperty.Create(
                "OUBD",
                typeof(string),
                typeof(TraceabilityViewCell),
                default(string),
                BindingMode.OneWay,
                null,
                OUBDPropertyTextChange, null, null, OubdDefaultValueCreator);

        public static readonly BindableProperty BatchNumberProperty =
           BindableProperty.Create(
               "BatchNumber",
               typeof(string),
               typeof(TraceabilityViewCell),
               default(string),
               BindingMode.OneWay,
               null,
               BatchNumberPropertyTextChange, null, null, BatchDefaultValueCreator);

        public static readonly BindableProperty PhotoCommandProperty =
            BindableProperty.Create(
                "PhotoCommand",
                typeof(System.Windows.Input.ICommand),
                typeof(TraceabilityViewCell),
                default(Xamarin.Forms.Command),
                BindingMode.OneWay);
        public static readonly BindableProperty PhotoListProperty =
            BindableProperty.Create(
                "PhotoList",
                typeof(object),
                typeof(TraceabilityViewCell),
                default(object),
                BindingMode.OneWay,
                null,
                PhotoListPropertyChanged);

        public TraceabilityViewCell()
        {
            InitializeComponent();
            // Points the cell's XAML bindings at the cell's own bindable properties rather than at
            // the list item that was bound from outside.
            BindingContext = this;
        }

        public string TraceabilityTypeIconSource
        {
            get => GetValue(TraceabilityTypeIconSourceProperty)?.ToString();
            set => SetValue(TraceabilityTypeIconSourceProperty, value);
        }

        public string TitleText
        {
            get => GetValue(TitleTextProperty)?.ToString();
            set => SetValue(TitleTextProperty, value);
        }

        public string SubTitleText
        {
            get => GetValue(SubTitleTextProperty)?.ToString();
            set => SetValue(SubTitleTextProperty, value);
        }

        public string OUBD
        {
            // Unlike the title getters this one has no null-conditional; it relies on the default
            // value creator supplying an empty string.
            get => GetValue(OUBDProperty).ToString();
            set => SetValue(OUBDProperty, value);
        }

        public string BatchNumber
        {
            get => GetValue(BatchNumberProperty).ToString();
            set => SetValue(BatchNumberProperty, value);
        }

        public System.Windows.Input.ICommand PhotoCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(PhotoCommandProperty);
            set => SetValue(PhotoCommandProperty, value);
        }

        public ObservableCollection<PhotoData> PhotoList
        {
            get => (ObservableCollection<PhotoData>)GetValue(PhotoListProperty);
            set => SetValue(PhotoListProperty, value);
        }

        static void TraceabilityTypeIconSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((TraceabilityViewCell)bindable).statusIcon.ResourceId = (newValue?.ToString()) ?? string.Empty;
        }
        static void TitleTextChange(BindableObject bindable, object oldValue, object newValue)
        {
            ((TraceabilityViewCell)bindable).titleLabel.Text = (newValue?.ToString()) ?? string.Empty;
        }
        static void SubTitleTextChange(BindableObject bindable, object oldValue, object newValue)
        {
            ((TraceabilityViewCell)bindable).subTitle.Text = (newValue?.ToString()) ?? string.Empty;
        }
        /// <summary>
        /// Hiding the label here is a side effect of producing the default, and it runs before any
        /// value is bound.
        /// </summary>
        static object OubdDefaultValueCreator(BindableObject bindable)
        {
            ((TraceabilityViewCell)bindable).oubd.IsVisible = false;
            return string.Empty;
        }
        static void OUBDPropertyTextChange(BindableObject bindable, object oldValue, object newValue)
        {
            var cell = bindable as TraceabilityViewCell;
            ((TraceabilityViewCell)bindable).oubd.Text = (newValue?.ToString()) ?? string.Empty;
            // Visibility follows whether the value has non-whitespace text, so "  " sets the
            // label's Text but still hides it.
            cell.oubd.IsVisible = !string.IsNullOrWhiteSpace(newValue?.ToString());
        }
        /// <summary>
        /// Does for the batch label what OubdDefaultValueCreator does for the OUBD label: it hides
        /// the label and returns an empty default.
        /// </summary>
        static object BatchDefaultValueCreator(BindableObject bindable)
        {
            ((TraceabilityViewCell)bindable).batch.IsVisible = false;
            return string.Empty;
        }
        static void BatchNumberPropertyTextChange(BindableObject bindable, object oldValue, object newValue)
        {
            var cell = bindable as TraceabilityViewCell;
            ((TraceabilityViewCell)bindable).batch.Text = (newValue?.ToString()) ?? string.Empty;
            cell.batch.IsVisible = !string.IsNullOrWhiteSpace(newValue?.ToString());
        }

        /// <summary>
        /// The base handling runs first, and then the style goes to the outer container from the
        /// XAML.
        /// </summary>
        public override void UpdateCellStyle(Style style)
        {
            base.UpdateCellStyle(style);
            cellContainer.Style = style;
        }

        /// <summary>
        /// The selection color is applied to all four labels and also tints the status icon so they
        /// stay in one color.
        /// </summary>
        public override void UpdateSelectedCellTextColor(Color color)
        {
            base.UpdateSelectedCellTextColor(color);
            titleLabel.TextColor = color;
            subTitle.TextColor = color;
            oubd.TextColor = color;
            batch.TextColor = color;
            statusIcon.ImageColor = color;
        }

        static void PhotoListPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cell = bindable as TraceabilityViewCell;
            // Clearing first makes a new list replace the thumbnails rather than add to them, and
            // a null or empty list leaves the row empty. No CollectionChanged handler is attached
            // here, so only setting the property rebuilds the row.
            cell.imageLayout.Children.Clear();
            var images = newValue as ObservableCollection<PhotoData>;
            if (!images.IsNullOrEmpty())
            {
                foreach (var item in images)
                {
                    // A photo whose base64 string yields no ImageSource gets the download icon
                    // instead. The error placeholder covers images that fail while loading.
                    var cachedImage = new FFImageLoading.Forms.CachedImage
                    {
                        HeightRequest = photoDimension,
                        WidthRequest = photoDimension,
                        DownsampleHeight = photoDimension,
                        DownsampleWidth = photoDimension,
                        ErrorPlaceholder = PngConstants.NoPreviewImage,
                        Aspect = Aspect.AspectFit,
                        DownsampleToViewSize = true,
                        BitmapOptimizations = true,
                        LoadingDelay = 10,
                        VerticalOptions = LayoutOptions.Center,
                        Source = item.PhotoBase64Data.GetImageSourceFromBase64String() ??
                            ImageSource.FromResource(PngConstants.DownloadIcon)
                    };
                    // Crops each thumbnail to a circle with a 2-unit black border.
                    cachedImage.Transformations.Add(new FFImageLoading.Transformations.CircleTransformation()
                    {
                        BorderHexColor = Color.Black.ToHex(),
                        BorderSize = 2,
                    });

                    // Carries the photo to the Tapped handler, which reads it back from
                    // TappedEventArgs.Parameter.
                    var tapGestureRecognizer = new TapGestureRecognizer { CommandParameter = item };
                    tapGestureRecognizer.Tapped += (s, e) =>
                    {
                        var selectedPhoto = (e as TappedEventArgs).Parameter as PhotoData;
                        // The index is taken within the whole collection, so tapping the third
                        // thumbnail gives SelectedIndex 2 and the gallery can open at that photo.
                        var currentIndex = images.IndexOf(selectedPhoto);
                        var photoGalleryModel = new PhotoGalleryModel
                        {
                            IsDownloaded = !string.IsNullOrWhiteSpace(selectedPhoto.PhotoBase64Data),
                            PhotoDataList = images,
                            SelectedIndex = currentIndex,
                            SelectedPhoto = selectedPhoto,
                        };

                        var senderImage = s as FFImageLoading.Forms.CachedImage;
                        // Only a photo without base64 data is cleared and put into a loading
                        // state. It stays that way until OnDownloadComplete runs.
                        if (senderImage != null &&
                            string.IsNullOrWhiteSpace(selectedPhoto.PhotoBase64Data))
                        {
                            senderImage.Source = default(ImageSource);
                            senderImage.SetIsLoading(true);
                        }

                        // Updates the tapped thumbnail when data arrives: decoded data becomes its
                        // source, and null or undecodable data gives the no-preview image. Either
                        // way loading is switched off.
                        photoGalleryModel.OnDownloadComplete = (data) =>
                        {
                            if (senderImage != null)
                            {
                                senderImage.Source = data?.GetImageSourceFromBase64String()
                                    ?? PngConstants.NoPreviewImage;
                                senderImage.SetIsLoading(false);
                            }
                        };

                        // A null command counts as not executable, so the model is passed on only
                        // when a command is bound and accepts it.
                        if (cell.PhotoCommand?.CanExecute(photoGalleryModel) ?? false)
                        {
                            cell.PhotoCommand?.Execute(photoGalleryModel);
                        }
                    };
                    cachedImage.GestureRecognizers.Add(tapGestureRecognizer);
                    cell.imageLayout.Children.Add(cachedImage);
                }
            }
        }

        /// <summary>
        /// The status icon's tap passes the whole PhotoList rather than a PhotoGalleryModel. The
        /// same PhotoCommand therefore receives either parameter type depending on what was tapped.
        /// </summary>
        void SvgImageView_Tapped(object sender, EventArgs e)
        {
            if (PhotoCommand.CanExecute(PhotoList))
            {
                PhotoCommand.Execute(PhotoList);
            }
        }
    }
}
