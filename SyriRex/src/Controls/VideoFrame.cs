/*
 * Stacks a thumbnail image above a title label, and opens a YouTube watch page through the
 * Launcher when tapped. The change handlers of Text and Thumbnail copy them into those children.
 * VideoId has no handler because it is only read when the frame is tapped.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SyriRex.Controls
{
    /// <summary>
    /// A video's thumbnail and title; a tap opens the video's page.
    /// </summary>
    public class VideoFrame : StackLayout
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(
            nameof(Text), typeof(string), typeof(VideoFrame),
            propertyChanged: (bindable, oldValue, newValue) => ((VideoFrame)bindable)._title.Text = (string)newValue);

        public static readonly BindableProperty ThumbnailProperty = BindableProperty.Create(
            nameof(Thumbnail), typeof(ImageSource), typeof(VideoFrame),
            propertyChanged: (bindable, oldValue, newValue) => ((VideoFrame)bindable)._thumbnail.Source = (ImageSource)newValue);

        public static readonly BindableProperty VideoIdProperty = BindableProperty.Create(nameof(VideoId), typeof(string), typeof(VideoFrame));

        /// <summary>
        /// AspectFill at a height of 180 units fills the frame's width and crops whatever part of
        /// the image falls outside.
        /// </summary>
        private readonly Image _thumbnail = new Image { Aspect = Aspect.AspectFill, HeightRequest = 180 };
        private readonly Label _title = new Label();

        public VideoFrame()
        {
            Children.Add(_thumbnail);
            Children.Add(_title);
            // The address is built on each tap by appending VideoId to the watch address, so the
            // id in effect at that moment is the one opened.
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () => await Launcher.OpenAsync($"https://www.youtube.com/watch?v={VideoId}"))
            });
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ImageSource Thumbnail
        {
            get => (ImageSource)GetValue(ThumbnailProperty);
            set => SetValue(ThumbnailProperty, value);
        }

        public string VideoId
        {
            get => (string)GetValue(VideoIdProperty);
            set => SetValue(VideoIdProperty, value);
        }
    }
}
