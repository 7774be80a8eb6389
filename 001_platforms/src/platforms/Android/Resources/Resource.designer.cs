#pragma warning disable 1591

namespace MobileComponents {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public partial class Resource {
		
		public partial class Drawable {
			
			public static int circularShadow = 2131165184;
			
			public static int rippleEffect = 2131165185;
		}
		
		public partial class Styleable {
			
			private Styleable() {
			}
		}
		
		public partial class Xml {
			
			static Xml() {
				Resource.Xml.xamarin_essentials_fileprovider_file_paths = 2131689472;
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
			
			public static int xamarin_essentials_fileprovider_file_paths;
		}
	}
}
#pragma warning restore 1591
