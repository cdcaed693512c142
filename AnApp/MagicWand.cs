/*
 * Selects the connected region of an image whose pixels have a hue close to a seed pixel's hue,
 * using a scanline flood fill. The constructor copies the bitmap into per-pixel RGB and HSV arrays
 * plus a cleared selection mask. select fills from a seed using a stack of pending row positions,
 * and isSelected reads the mask afterwards. Each popped position is filled left and right along
 * its row. The rows above and below are then scanned across that span, and the start of each
 * matching run is pushed. Only hue is compared; saturation and value play no part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Diagnostics;

namespace AnApp
{
  class MagicWand
  {
    /// <summary>
    /// Bound on the squared hue difference, so two hues match when they differ by less than 10
    /// degrees.
    /// </summary>
    public const double threshold=100.0;
    public const double BIGNUM = 1000000.0;
    public const double SMALLNUM = -1000000.0;
    rgbColor[] rgbPixels;
    hsvColor[] hsvPixels;
    bool[] pixelWandStat;
    int m_width, m_height;
    int m_stride;
    /// <summary>
    /// Holds pending row positions during select and is empty again when select returns.
    /// </summary>
    Stack<XYCoord> m_stack= new Stack<XYCoord>();
    public MagicWand(BitmapSource source)
    {
      setImage(source);
    }
    public bool isSelected(int x,int y)
    {
      // Row-major index: with width 200, pixel (3,2) is at 403.
      int offset = y * m_width + x;
      return pixelWandStat[offset];
    }
    public void select(int seedx, int seedy)
    {
      int x, y;
      int rx, lx;
      hsvColor seedcol = hsvPixels[m_width*seedy+seedx];
      m_stack.Push(new XYCoord(seedx,seedy));

      while (m_stack.Count > 0)
      {
        XYCoord val = m_stack.Pop();
        x=val.x;
        y=val.y;
        // Skipping positions that are already filled stops a row from being filled twice when both
        // neighbouring rows push it.
        if (isSelected(x,y)) continue;

        XYCoord temp = fillLine(seedcol, x, y);
        // fillRight returns one past the last match and fillLeft one before the first. A run from
        // x 4 to 9 gives rx 10 and lx 3.
        rx=temp.x; lx=temp.y;
        
        ScanHi(x, y, rx, lx, seedcol);
        ScanLo(x, y, rx, lx, seedcol);
      }
    }
    private void ScanHi(int seedx,int seedy,int rx,int lx,hsvColor seedcol)
    {
      // Clamping handles fillLeft returning -1 when a run reaches column 0.
      int x = Math.Max(lx, 0), y = seedy;
      if (y - 1 < 0) return;
      for (y--; x < rx; )
      {
        while (x < rx && !hueMatches(seedcol, hsvPixels[y*m_width+x])) x++;
        if (x > rx || x >= m_width) return;
        m_stack.Push(new XYCoord(x, y));
        while (x < rx && hueMatches(seedcol, hsvPixels[y * m_width + x])) x++;
      }
    }
    private void ScanLo(int seedx, int seedy, int rx, int lx, hsvColor seedcol)
    {
      int x = Math.Max(lx, 0), y = seedy;
      if (!(y+1<m_height)) return;
      for (y++; x < rx; )
      {
        while (x < rx && !hueMatches(seedcol, hsvPixels[y * m_width + x])) x++;
        if (x > rx || x >= m_width) return;
        m_stack.Push(new XYCoord(x, y));
        while (x < rx && hueMatches(seedcol, hsvPixels[y * m_width + x])) x++;
      }
    }
    private XYCoord fillLine(hsvColor seedcol, int seedx, int seedy)
    {
      int right = fillRight(seedcol, seedx, seedy);
      int left = fillLeft(seedcol, seedx, seedy);
      return new XYCoord(right, left);
    }
    private int fillRight(hsvColor seedcol, int seedx, int seedy)
    {
      int x = seedx, y = seedy;
      while (x < m_width && hueMatches(seedcol, hsvPixels[m_width*y+x]))
      {
        pixelWandStat[m_width * y + x] = true;
        ++x;
      }
      return x;
    }
    private int fillLeft(hsvColor seedcol, int seedx, int seedy)
    {
      int x = seedx, y = seedy;
      while (x >= 0 && hueMatches(seedcol, hsvPixels[m_width * y + x]))
      {
        pixelWandStat[m_width * y + x] = true;
        --x;
      }
      return x;
    }
    /// <summary>
    /// Seed hue 30 matches hue 38, since 64 &lt; 100, but not hue 41, since 121 is not.
    /// </summary>
    private bool hueMatches(hsvColor seedcol,hsvColor newcol)
    {
        double diff = (seedcol.h - newcol.h) * (seedcol.h - newcol.h);
        return diff < threshold;
    }
    //convert rgb to hsv
    private double MIN(double r, double g, double b)
    { double t=r; if(g<t)t=g; if(b<t)t=b; return t;}
    private double MAX(double r, double g, double b)
    { double t=r; if(g>t)t=g; if(b>t)t=b; return t;}
    /// <summary>
    /// The hue sector comes from whichever channel is largest and is then scaled to degrees. Pure
    /// red gives 0, pure blue gives 4*60 = 240, and r=1, g=0, b=0.5 gives -0.5*60 = -30, which is
    /// lifted to 330.
    /// </summary>
    private hsvColor rgb2hsv(rgbColor rgb)
    {
      hsvColor hsv;
      hsv = new hsvColor();
      double r = rgb.r/255.0;
      double g = rgb.g/255.0;
      double b = rgb.b/255.0;
      double min = MIN(r, g, b);
      double max = MAX(r, g, b);
      hsv.v = max;
      double delta = max - min;
      if (max != 0) hsv.s = delta / max;//s = 1-(min/max)  --changed, b/c this is equiv but saves a division op
      else
      {//r = g = b = 0, s = 0, h is undefined
        hsv.s = 0;
        hsv.h = -1.0;
        return hsv;
      }
      if (r == max)
        hsv.h = (g - b) / delta;		// between yellow & magenta
      else if (g == max) hsv.h = 2.0 + (b - r) / delta;	// between cyan & yellow
      else
      { 
        // b == max
        Debug.Assert(b==max);
        hsv.h = 4.0 + (r - g) / delta;	// between magenta & cyan
      }
      hsv.h = hsv.h * 60.0;				// degrees
      if (hsv.h < 0.0)
      {
        hsv.h = hsv.h + 360.0;
      }
      return hsv;
    }
    public void setImage(BitmapSource source)
    {
			m_width = source.PixelWidth;
			m_height = source.PixelHeight;
			m_stride = (source.PixelWidth * source.Format.BitsPerPixel + 7) / 8;

			byte[] rawPixels = new byte[source.PixelHeight * source.PixelWidth * 4];
			source.CopyPixels(rawPixels, m_stride, 0);
      //rawPixels are B,G,R,A,(B,G,R,A,...)

      rgbPixels = new rgbColor[source.PixelHeight*source.PixelWidth];
      hsvPixels = new hsvColor[source.PixelHeight * source.PixelWidth];
      rgbColor mycolor;
      // Each step reads one pixel's four bytes, and i/4 turns the byte offset into the pixel
      // index.
      for (int i = 0; i < rawPixels.Length; i += 4)
      {
        mycolor.b = rawPixels[i];
        mycolor.g = rawPixels[i + 1];
        mycolor.r = rawPixels[i + 2];
        mycolor.a = rawPixels[i + 3];
        rgbPixels[i / 4] = mycolor;
        hsvPixels[i / 4] = rgb2hsv(mycolor);        
      }
      // A new all-false mask, so each setImage discards any earlier selection.
      pixelWandStat = new bool[source.PixelHeight * source.PixelWidth];
    }
    private struct  XYCoord
    {
      public int x, y;
      public XYCoord(int m_x,int m_y)
      {
        x = m_x;
        y = m_y;
      }
    }
  }
}
