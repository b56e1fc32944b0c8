/*
 * Wraps a WinForms PictureBox so it can show an image, rescale it within its loaded size, and let
 * the user drag a dashed rectangle whose bounds are mapped back to loaded-image pixels. Two
 * bitmaps are kept: originalImage holds what was loaded and currentImage holds what is shown, and
 * each rescale rebuilds currentImage from originalImage. The mouse handlers attached in the
 * constructor write the drag into shared start, current and rectangle fields, which
 * CalculateSelection, the X/Y/Width/Height properties and Copy then read and rewrite. When the
 * constructor's code check fails, loading does nothing and most image calls return a 1x1 bitmap or
 * an empty size.
 */
using System;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace BribeDor;

public sealed class Picture
{
	/// <summary>
	/// Its mouse events are subscribed in the constructor and removed again in Close.
	/// </summary>
	private PictureBox pictureBox;

	/// <summary>
	/// Set once in the constructor; while true, loading and scaling calls return early.
	/// </summary>
	private bool isLocked;

	/// <summary>
	/// True from MouseDown to MouseUp; while it is set, a second MouseDown does not restart the
	/// drag.
	/// </summary>
	private bool isSelecting;

	/// <summary>
	/// The selection in loaded-image pixels, rewritten by each CalculateSelection call and all zero
	/// when the drag has no width or height.
	/// </summary>
	private int selectionX;

	private int selectionY;

	private int selectionWidth;

	private int selectionHeight;

	private int currentX;

	private int currentY;

	/// <summary>
	/// The drag origin in control coordinates; CalculateSelection swaps it with currentX/currentY
	/// so it ends up top-left.
	/// </summary>
	private int startX;

	private int startY;

	/// <summary>
	/// Signed while dragging, because MouseMove stores e.X - startX; CalculateSelection makes it
	/// non-negative.
	/// </summary>
	private int rectWidth;

	private int rectHeight;

	/// <summary>
	/// CalculateSelection always divides the larger size by the smaller, so the factor is at least
	/// 1.
	/// </summary>
	private double scaleX;

	private double scaleY;

	private Bitmap originalImage;

	private Bitmap currentImage;

	private bool eraseFrameOnMouseUp;

	private BMP bmp;

	/// <summary>
	/// Shows images in pPictureBox and follows the mouse on it. pCode must be the day of the month
	/// times the month; any other value locks the picture.
	/// </summary>
	public Picture(int pCode, PictureBox pPictureBox)
	{
		// Example: on the 15th of March only 45 unlocks. The clock is read once, so the lock does
		// not change later on.
		isLocked = pCode != DateTime.Now.Day * DateTime.Now.Month;
		bmp = new BMP(pCode);
		pictureBox = pPictureBox;
		// Close removes these same three handlers.
		pictureBox.MouseDown += MouseDown;
		pictureBox.MouseMove += MouseMove;
		pictureBox.MouseUp += MouseUp;
	}

	/// <summary>
	/// The width and height of the loaded image, as X and Y.
	/// </summary>
	public Point ImageDimensions()
	{
		// Before anything is loaded, ImageOriginal gives a 1x1 bitmap, so the result is (1, 1).
		Bitmap image = ImageOriginal;
		return new Point(image.Width, image.Height);
	}

	/// <summary>
	/// The column at pRatio of pWidth; 0.40 of 500 gives 200.
	/// </summary>
	public int CoordinatesX(int pWidth, double pRatio)
	{
		return (int)Math.Round(pWidth * pRatio);
	}

	/// <summary>
	/// The row at pRatio of pHeight.
	/// </summary>
	public int CoordinatesY(int pHeight, double pRatio)
	{
		return (int)Math.Round(pHeight * pRatio);
	}

	public void Close()
	{
		pictureBox.MouseDown -= MouseDown;
		pictureBox.MouseMove -= MouseMove;
		pictureBox.MouseUp -= MouseUp;
		originalImage = null;
		currentImage = null;
		pictureBox.Image = null;
	}

	public void LoadPictureBox(string pFileName)
	{
		int pPageNumber = 1;
		int pPageCount = 1;
		// The page count is passed by ref but not used after the call.
		LoadPictureBox(pFileName, pPageNumber, ref pPageCount);
	}

	/// <summary>
	/// Returns without change when locked, when the name is empty or when the file does not exist.
	/// Any failure, a null name included, becomes a new Exception whose message ends with the file
	/// name.
	/// </summary>
	public void LoadPictureBox(string pFileName, int pPageNumber, ref int pPageCount)
	{
		try
		{
			if (isLocked)
			{
				return;
			}
			if (pFileName.Length > 0 && File.Exists(pFileName))
			{
				// AutoSize makes the control take the image's size, so mouse coordinates match
				// currentImage pixels one to one.
				if (pictureBox.SizeMode != 
				PictureBoxSizeMode.AutoSize)
				{
					pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
				}
				Bitmap pBitmap = new Bitmap(pFileName, true);
				// Both fields point at the same bitmap after loading, so the scale factors stay 1
				// until a rescale.
				Bitmap bitmap = (originalImage = bmp.ResizeBitmap(pBitmap, 
				pPageNumber, ref pPageCount, 1m));
				currentImage = bitmap;
				pictureBox.Image = bitmap;
				pictureBox.Tag = pFileName;
				pictureBox.Refresh();
			}
		}
		catch (Exception)
		{
			throw new Exception(ᙵ.xi + pFileName);
		}
	}

	/// <summary>
	/// Stores the given bitmap itself in both fields and the control. It leaves SizeMode and Tag
	/// alone, so Tag keeps the name of the last loaded file.
	/// </summary>
	public void LoadPictureBox(Bitmap pBitmap)
	{
		try
		{
			if (!isLocked)
			{
				originalImage = null;
				currentImage = null;
				pictureBox.Image = null;
				originalImage = pBitmap;
				currentImage = pBitmap;
				pictureBox.Image = currentImage;
			}
		}
		catch (Exception ex)
		{
			throw new Exception(ᙵ.xk + ex.Message);
		}
	}

	private void CalculateSelection()
	{
		// The widths are taken before the swap below, so dragging leftwards gives the same size as
		// dragging rightwards.
		rectWidth = Math.Abs(currentX - startX);
		rectHeight = Math.Abs(currentY - startY);
		if (currentX < startX)
		{
			int swapX = startX;
			startX = currentX;
			currentX = swapX;
		}
		if (currentY < startY)
		{
			int swapY = startY;
			startY = currentY;
			currentY = swapY;
		}
		scaleX = 1.0;
		scaleY = 1.0;
		selectionX = 0;
		selectionY = 0;
		selectionWidth = 0;
		selectionHeight = 0;
		// A click with no drag leaves every selection value at zero.
		if (rectWidth == 0 || rectHeight == 0)
		{
			return;
		}
		// Example: shown at 500 wide, loaded at 1000, scaleX is 2. A drag from x 50 to 150 gives
		// selectionX 100 and selectionWidth 200.
		if (currentImage.Width != originalImage.Width || currentImage.Height != originalImage.Height)
		{
			if (currentImage.Width > originalImage.Width)
			{
				scaleX = currentImage.Width / (double)originalImage.Width;
			}
			else
			{
				scaleX = originalImage.Width / (double)currentImage.Width;
			}
			if (currentImage.Height > originalImage.Height)
			{
				scaleY = currentImage.Height / (double)originalImage.Height;
			}
			else
			{
				scaleY = originalImage.Height / (double)currentImage.Height;
			}
		}
		selectionX = (int)(startX * scaleX);
		selectionY = (int)(startY * scaleY);
		selectionWidth = (int)(rectWidth * scaleX);
		selectionHeight = (int)(rectHeight * scaleY);
	}

	/// <summary>
	/// Cuts the dragged rectangle out of originalImage into a new bitmap, reading the raw drag
	/// fields left by MouseUp's CalculateSelection. It returns 1x1 when locked, when nothing is
	/// loaded, when the rectangle is empty, or on any exception.
	/// </summary>
	public Bitmap Copy()
	{
		if (isLocked)
		{
			return new Bitmap(1, 1);
		}
		if (currentImage == null)
		{
			return new Bitmap(1, 1);
		}
		scaleX = 0.0;
		scaleY = 0.0;
		try
		{
			if (rectWidth == 0 || rectHeight == 0)
			{
				return new Bitmap(1, 1);
			}
			if (currentImage.Width != originalImage.Width || currentImage.Height != originalImage.Height)
			{
				if (currentImage.Width > originalImage.Width)
				{
					scaleX = currentImage.Width / (double)originalImage.Width;
				}
				else
				{
					scaleX = originalImage.Width / (double)currentImage.Width;
				}
				if (currentImage.Height > originalImage.Height)
				{
					scaleY = currentImage.Height / (double)originalImage.Height;
				}
				else
				{
					scaleY = originalImage.Height / (double)currentImage.Height;
				}
				// The drag fields are rewritten in loaded-image pixels, so they are scaled here
				// only once per Copy.
				startX = (int)(startX * scaleX);
				startY = (int)(startY * scaleY);
				rectWidth = (int)(rectWidth * scaleX);
				rectHeight = (int)(rectHeight * scaleY);
			}
			pictureBox.Invalidate();
			pictureBox.Refresh();
			Bitmap bitmap = originalImage;
			Rectangle rectangle = new Rectangle(startX, startY, rectWidth, rectHeight);
			Bitmap selection = new Bitmap(rectangle.Width, rectangle.Height);
			Graphics graphics = Graphics.FromImage(selection);
			// Draws the source rectangle at 1:1 into the top-left corner of the new bitmap.
			graphics.DrawImage(bitmap, 0, 0, rectangle, GraphicsUnit.Pixel);
			graphics.Dispose();
			// Clearing the drag fields means a second Copy with no new drag returns 1x1.
			startX = 0;
			startY = 0;
			rectWidth = 0;
			rectHeight = 0;
			return selection;
		}
		catch (Exception ex)
		{
			_ = ex.Message;
			return new Bitmap(1, 1);
		}
	}

	public Bitmap ScaleImageOriginalSize()
	{
		try
		{
			if (isLocked)
			{
				return new Bitmap(1, 1);
			}
			if (currentImage == null)
			{
				return new Bitmap(1, 1);
			}
			// Shows the loaded bitmap again, so later selections use a scale of 1.
			currentImage = originalImage;
			pictureBox.Image = currentImage;
			return originalImage;
		}
		catch (Exception)
		{
			return new Bitmap(1, 1);
		}
	}

	/// <summary>
	/// Adds pZoom to both width and height rather than in proportion, and ScaleImage then restores
	/// the aspect ratio. A target larger than the loaded image returns currentImage unchanged. A
	/// negative pZoom shrinks the image.
	/// </summary>
	public Bitmap Zoom(int pZoom)
	{
		try
		{
			if (isLocked)
			{
				return new Bitmap(1, 1);
			}
			if (currentImage == null)
			{
				return new Bitmap(1, 1);
			}
			int newWidth = currentImage.Width;
			int newHeight = currentImage.Height;
			newWidth += pZoom;
			newHeight += pZoom;
			if (newWidth > originalImage.Width || newHeight > originalImage.Height)
			{
				return currentImage;
			}
			currentImage = ScaleImage(newWidth, newHeight);
			pictureBox.Image = currentImage;
			return currentImage;
		}
		catch (Exception)
		{
			return new Bitmap(1, 1);
		}
	}

	/// <summary>
	/// Fits the original to a width. The height bound follows the aspect ratio: 1000x2000 with
	/// pWidth 500 gives height 1000.
	/// </summary>
	public Bitmap ScaleImageWidth(int pWidth)
	{
		try
		{
			int width = pWidth;
			int height = 0;
			if (isLocked)
			{
				return new Bitmap(1, 1);
			}
			if (currentImage == null)
			{
				return new Bitmap(1, 1);
			}
			Image image = originalImage;
			if (pWidth > originalImage.Width)
			{
				return originalImage;
			}
			// Integer division, so the height bound is truncated.
			height = pWidth * originalImage.Height / originalImage.Width;
			Size scale;
			// If the fitted width overshoots, the height bound shrinks; otherwise the width bound
			// does, until the fitted size lies within both bounds.
			do
			{
				scale = GetScale(image.Width, image.Height, width, height);
				if (scale.Width > pWidth)
				{
					height--;
				}
				else if (scale.Height > height)
				{
					width--;
				}
			}
			while (scale.Width > width || scale.Height > height);
			// If the fit collapses to zero, currentImage keeps its previous bitmap, which is still
			// handed to the control below.
			if (scale.Width > 0 && scale.Height > 0)
			{
				currentImage = null;
				currentImage = new Bitmap(image, scale.Width, scale.Height);
			}
			pictureBox.Image = null;
			pictureBox.Image = currentImage;
			return currentImage;
		}
		catch (Exception)
		{
			return new Bitmap(1, 1);
		}
	}

	public Bitmap ScaleImage(int pWidth, int pHeight)
	{
		try
		{
			if (isLocked)
			{
				return new Bitmap(1, 1);
			}
			if (currentImage == null)
			{
				return new Bitmap(1, 1);
			}
			Image image = originalImage;
			// A target larger than the loaded image returns the loaded image without changing
			// currentImage or the control.
			if (pWidth > originalImage.Width || pHeight > originalImage.Height)
			{
				return originalImage;
			}
			Size scale;
			// Example: loaded at 800x600, target 500x400. GetScale first gives 533x400, so the
			// height bound falls one at a time until 375, which gives 500x375.
			do
			{
				scale = GetScale(image.Width, image.Height, pWidth, pHeight);
				if (scale.Width > pWidth)
				{
					pHeight--;
				}
				else if (scale.Height > pHeight)
				{
					pWidth--;
				}
			}
			while (scale.Width > pWidth || scale.Height > pHeight);
			if (scale.Width > 0 && scale.Height > 0)
			{
				currentImage = null;
				currentImage = new Bitmap(image, scale.Width, scale.Height);
			}
			pictureBox.Image = null;
			pictureBox.Image = currentImage;
			return currentImage;
		}
		catch (Exception)
		{
			return new Bitmap(1, 1);
		}
	}

	/// <summary>
	/// The ratio comes from the desired height when it is no larger than the desired width, and
	/// from the desired width otherwise. The other side can then overshoot its bound, which the
	/// callers' loops correct. Results are truncated, so 800x600 into 500x400 gives 533x400. When
	/// locked, it returns 0x0.
	/// </summary>
	public Size GetScale(int currentImageWidth, int currentImageHeight, int desiredImageWidth, int desiredImageHeight)
	{
		if (isLocked)
		{
			return new Size(0, 0);
		}
		double ratio = 0.0;
		if (currentImageHeight > currentImageWidth)
		{
			ratio = ((desiredImageHeight <= desiredImageWidth) ? (desiredImageHeight / (double)currentImageHeight) : (desiredImageWidth / (double)currentImageWidth));
		}
		else
		{
			ratio = ((desiredImageHeight <= desiredImageWidth) ? (desiredImageHeight / (double)currentImageHeight) : (desiredImageWidth / (double)currentImageWidth));
		}
		return new Size((int)((double)currentImageWidth * ratio), (int)((double)currentImageHeight * ratio));
	}

	/// <summary>
	/// Starts a drag at the press point with a 1x1 rectangle and draws the first reversible frame.
	/// </summary>
	public void MouseDown(object sender, MouseEventArgs e)
	{
		if (isSelecting)
		{
			return;
		}
		pictureBox.Invalidate();
		isSelecting = true;
		currentX = e.X;
		currentY = e.Y;
		startX = e.X;
		startY = e.Y;
		rectWidth = 1;
		rectHeight = 1;
		Rectangle rect = pictureBox.RectangleToScreen(new Rectangle(startX, startY, rectWidth, rectHeight));
		ControlPaint.DrawReversibleFrame(rect, Color.Black, FrameStyle.Dashed);
	}

	public void MouseMove(object sender, MouseEventArgs e)
	{
		try
		{
			if (isSelecting)
			{
				// Drawing the previous rectangle again erases its reversible frame before the new
				// one is drawn.
				Rectangle rect = pictureBox.RectangleToScreen(new Rectangle(startX, startY, rectWidth, rectHeight));
				ControlPaint.DrawReversibleFrame(rect, Color.Black, FrameStyle.Dashed);
				pictureBox.PointToScreen(new Point(e.X, e.Y));
				currentX = e.X;
				currentY = e.Y;
				rectWidth = e.X - startX;
				rectHeight = e.Y - startY;
				rect = pictureBox.RectangleToScreen(new Rectangle(startX, startY, rectWidth, rectHeight));
				ControlPaint.DrawReversibleFrame(rect, Color.Black, FrameStyle.Dashed);
			}
		}
		catch (Exception ex)
		{
			_ = ex.Message;
		}
	}

	public void MouseUp(object sender, MouseEventArgs e)
	{
		if (isSelecting)
		{
			// Normalises the drag before isSelecting is cleared, so X, Y, Width, Height and Copy
			// see a top-left origin and a positive size.
			CalculateSelection();
			isSelecting = false;
			if (eraseFrameOnMouseUp)
			{
				Rectangle rect = pictureBox.RectangleToScreen(new Rectangle(startX, startY, rectWidth, rectHeight));
				ControlPaint.DrawReversibleFrame(rect, Color.Black, FrameStyle.Dashed);
			}
		}
	}

	/// <summary>
	/// The getter gives a 1x1 bitmap when nothing is loaded. The setter ignores null and leaves
	/// originalImage alone, so later selections are scaled against the loaded image.
	/// </summary>
	public Bitmap Image
	{
		get
		{
			if (currentImage == null)
			{
				return new Bitmap(1, 1);
			}
			return currentImage;
		}
		set
		{
			if (value != null)
			{
				currentImage = value;
				pictureBox.Image = currentImage;
			}
		}
	}

	/// <summary>
	/// Setting this does not change what the control shows.
	/// </summary>
	public Bitmap ImageOriginal
	{
		get
		{
			if (originalImage == null)
			{
				return new Bitmap(1, 1);
			}
			return originalImage;
		}
		set
		{
			if (value != null)
			{
				originalImage = value;
			}
		}
	}

	public PictureBox PictureBox
	{
		get
		{
			return pictureBox;
		}
	}

	/// <summary>
	/// Each read runs CalculateSelection again on the current drag fields; Y, Width and Height work
	/// the same way.
	/// </summary>
	public int X
	{
		get
		{
			CalculateSelection();
			return selectionX;
		}
	}

	public int Y
	{
		get
		{
			CalculateSelection();
			return selectionY;
		}
	}

	public int Width
	{
		get
		{
			CalculateSelection();
			return selectionWidth;
		}
	}

	public int Height
	{
		get
		{
			CalculateSelection();
			return selectionHeight;
		}
	}

	public void Refresh()
	{
		pictureBox.Invalidate();
		pictureBox.Refresh();
	}

	/// <summary>
	/// Holds the file name set by the file-loading overload; with Tag still null, ToString throws.
	/// </summary>
	public string Tag
	{
		get
		{
			return pictureBox.Tag.ToString();
		}
	}
}
