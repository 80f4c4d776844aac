/*
 * Draws bitmap borders and tiled fills onto a GDI+ surface. DrawBorder fits eight pieces, plus an
 * optional ninth, around and inside a rectangle and hands each region to DrawTexture. DrawTexture
 * tiles a bitmap by filling a temporary bitmap and drawing that at the target, while
 * DrawTexturePart tiles straight onto the target surface. All methods are static and share no
 * state.
 */
using System;
using System.Drawing;

namespace Alririo.Empowering.DrawingTools
{
    class Drawing
    {
        /// <summary>
        /// Bitmaps are placed by index: 0 top-left corner, 1 left edge, 2 bottom-left corner, 3
        /// top-right corner, 4 right edge, 5 bottom-right corner, 6 top edge, 7 bottom edge,
        /// optional 8 centre. Edges are tiled across the gap between their corners; for a 100x50
        /// area with 10x10 corners the top edge spans 80 and the left edge 30.
        /// </summary>
        public static void DrawBorder(Graphics g, Rectangle rectArea, params Bitmap[] bitmaps)
        {
            // An empty or negative area draws nothing and skips the length check, so it never
            // throws even when too few bitmaps are passed.
            if ((rectArea.Width > 0) && (rectArea.Height > 0))
            {
                // Eight pieces are required and a ninth is optional.
                if (bitmaps.Length < 8)
                    throw new ArgumentException();

                Bitmap LT = null, L = null, LB = null, RT = null, R = null, RB = null, T = null, B = null, C = null;

                LT = bitmaps[0];
                L = bitmaps[1];
                LB = bitmaps[2];
                RT = bitmaps[3];
                R = bitmaps[4];
                RB = bitmaps[5];
                T = bitmaps[6];
                B = bitmaps[7];

                if (bitmaps.Length >= 9)
                    C = bitmaps[8];

                int x = rectArea.Left;
                int y = rectArea.Top;
                int width = rectArea.Width;
                int height = rectArea.Height;

                Rectangle rectDes;

                rectDes = new Rectangle(x, y, LT.Width, LT.Height);
                Drawing.DrawTexture(g, rectDes, LT);

                // The left edge fills the height between the two left corners: a height of 50 with
                // 10-high corners gives 30. If the corners are taller than the area the height is
                // zero or less, and DrawTexture skips it.
                rectDes = new Rectangle(x, y + LT.Height, L.Width, height - LT.Height - LB.Height);
                Drawing.DrawTexture(g, rectDes, L);

                rectDes = new Rectangle(x, y + height - LB.Height, LB.Width, LB.Height);
                Drawing.DrawTexture(g, rectDes, LB);

                // The right-side pieces are placed at x + width minus their own width, so they sit
                // against the right edge whatever their widths.
                rectDes = new Rectangle(x + width - RT.Width, y, RT.Width, RT.Height);
                Drawing.DrawTexture(g, rectDes, RT);

                rectDes = new Rectangle(x + width - R.Width, y + RT.Height, R.Width, height - RT.Height - RB.Height);
                Drawing.DrawTexture(g, rectDes, R);

                rectDes = new Rectangle(x + width - RB.Width, y + height - RB.Height, RB.Width, RB.Height);
                Drawing.DrawTexture(g, rectDes, RB);

                // The top edge starts after the top-left corner and spans the gap to the top-right
                // corner: x + 10 and width 80 for a 100-wide area with 10-wide corners.
                rectDes = new Rectangle(x + LT.Width, y, width - LT.Width - RT.Width, T.Height);
                Drawing.DrawTexture(g, rectDes, T);

                rectDes = new Rectangle(x + LB.Width, y + height - B.Height, width - LB.Width - RB.Width, B.Height);
                Drawing.DrawTexture(g, rectDes, B);

                if (C != null)
                {
                    // The centre is bounded by the corner sizes, not by the edge thicknesses, so
                    // edges thinner than their corners leave uncovered strips.
                    rectDes = new Rectangle(x + LT.Width, y + LT.Height, width - LT.Width - RT.Width, height - LT.Height - LB.Height);
                    Drawing.DrawTexture(g, rectDes, C);
                }
            }
        }

        public static void DrawTexture(Graphics g, Rectangle rectDes, Bitmap texture)
        {
            // The whole bitmap serves as the tile.
            Drawing.DrawTexture(g, rectDes, texture, new Rectangle(0, 0, texture.Width, texture.Height));
        }

        public static void DrawTexture(Graphics g, Rectangle rectDes, Bitmap texture, Rectangle rectSrc)
        {
            // The temporary Bitmap cannot be built with a zero size, so empty targets return
            // early.
            if ((rectDes.Width > 0) && (rectDes.Height > 0))
            {
                // Filling a temporary bitmap from (0,0) makes the tiling start at the top-left of
                // rectDes, because a TextureBrush tiles from the origin of the surface it paints.
                TextureBrush tb = new TextureBrush(texture, rectSrc);
                Bitmap tempBitmap = new Bitmap(rectDes.Width, rectDes.Height, g);	// workaround to avoid the texture rotation problem
                Graphics tempGraphic = Graphics.FromImage(tempBitmap);
                tempGraphic.FillRectangle(tb, 0, 0, tempBitmap.Width, tempBitmap.Height);
                g.DrawImage(tempBitmap, rectDes);
                // The brush, temporary graphics and bitmap each hold GDI+ resources and are
                // released before returning.
                tb.Dispose();
                tempGraphic.Dispose();
                tempBitmap.Dispose();
            }
        }

        public static void DrawTexturePart(Graphics g, Rectangle rectDes, Bitmap texture)
        {
            if ((rectDes.Width > 0) && (rectDes.Height > 0))
            {
                Rectangle rectSrc = new Rectangle(0, 0, texture.Width, texture.Height);
                TextureBrush tb = new TextureBrush(texture, rectSrc);
                // The fill is made directly on g, so the tiling is anchored at the surface origin
                // and a target that does not start on a tile boundary begins partway into the
                // bitmap.
                g.FillRectangle(tb, rectDes);
                tb.Dispose();
            }
        }
    }
}
