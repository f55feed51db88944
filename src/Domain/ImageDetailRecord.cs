/*
 * Image-backed detail record whose update hook loads the file named by Filename into a Bitmap when
 * no image is set yet, shrinking large pictures to fit a 250 by 250 box.
 */
using System;
using System.Drawing;

namespace Commonplace.Domain
{
	public class ImageDetailRecord : DetailRecord
	{
		public Image Image
		{
			get { return _image; }
			set
			{
				_image = value;
				OnUpdated ();
			}
		}

		Image _image = null;

		public ImageDetailRecord()
		{
		}

		public override DetailControl CreateDetailControl ()
		{
			return new ImageDetail (this);
		}
 
		protected override void OnUpdated ()
		{
			if (string.Empty != Filename && null == Image)
			{
				try
				{
					Image image = new Bitmap (Filename);

					// Only images over 250 pixels in both width and height are scaled; a 300 by
					// 200 image stays full size.
					if (image.Width > 250 && image.Height > 250)
					{
						int boundsWidth = 250;
						int boundsHeight = 250;

						float originalRatio = ((float)image.Height / (float)image.Width);
						float boundsRatio = (float)boundsHeight / (float)boundsWidth;

						// Picks the side to fit so the result stays inside the box: 1000 wide by
						// 500 high has ratio 0.5 and becomes 250 by 125; 500 wide by 1000 high has
						// ratio 2 and becomes 125 by 250.
						bool fitWidth = true;
						if (image.Height > image.Width)
						{
							fitWidth = false;
							if (boundsRatio > originalRatio)
								fitWidth = true;
						}
						else
						{
							if (originalRatio > boundsRatio)
								fitWidth = false;
						}

						int newHeight;
						int newWidth;

						if (fitWidth)
						{
							newWidth = boundsWidth;
							newHeight = (int)(newWidth * originalRatio);
						}
						else
						{
							newHeight = boundsHeight;
							newWidth = (int)(newHeight / originalRatio);
						}

						Image newImage = new Bitmap (image, new Size (newWidth, newHeight));
						image.Dispose ();
						image = newImage;
						GC.Collect ();
					}

					// The setter calls OnUpdated again, which now skips loading because Image is
					// set.
					Image = image;
				}
				catch (Exception)
				{
					throw new ArgumentException ("Could not load image");
				}
			}
            
			base.OnUpdated ();
		}
	}
}
