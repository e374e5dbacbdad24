// Stand-in for FFImageLoading.Forms (Xamarin.FFImageLoading.Forms is not served here): an Image with the
// one member that MainPage.xaml adds to it. No renderer runs here, so nothing is loaded or cached.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty LoadingPlaceholderProperty =
            BindableProperty.Create(nameof(LoadingPlaceholder), typeof(ImageSource), typeof(CachedImage));

        public ImageSource LoadingPlaceholder
        {
            get => (ImageSource)GetValue(LoadingPlaceholderProperty);
            set => SetValue(LoadingPlaceholderProperty, value);
        }
    }
}
