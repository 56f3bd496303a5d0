// Stand-in for the maker's NetTools list control, which can't be had here: an owner-drawn list with
// a header strip, a marked current row moved by keys, wheel and clicks, and header borders that can
// be dragged to change a column's width.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace NetTools
{
    public class ControlListViewHeader
    {
        public int width;
        public string text;
        public StringFormat format;
        public Color color;
    }

    public class ControlListView : Control
    {
        public delegate void OnEventDoubleClick();
        public delegate void OnEventSelectedIndexChanged();
        public delegate void OnEventPaintMessage(Graphics g, Rectangle r);
        public event OnEventDoubleClick doubleClick;
        public event OnEventSelectedIndexChanged selectedIndexChanged;
        public event OnEventPaintMessage paintMessage;

        public ArrayList header = new ArrayList();
        public int currPos, startPos, startX, listHap, pageLineCount, fontX, fontY, headHeight;
        public bool bOwnerDraw;
        public Font font = Control.DefaultFont;
        public Color backColor = Color.Black;
        public Color textColor = Color.White;
        public ContextMenu contextMenu;
        private ControlListViewHeader dragHeader;
        private int dragLeft;

        public ControlListView()
        {
            Dock = DockStyle.Fill;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            fontChanged();
        }

        public void fontChanged()
        {
            fontY = font.Height + 4;
            fontX = TextRenderer.MeasureText("W", font).Width;
            listItemChanged();
        }

        public void listItemChanged()
        {
            headHeight = fontY + 4;
            pageLineCount = Math.Max(0, (ClientSize.Height - headHeight) / fontY);
            move(currPos);
        }

        /// <summary>Makes pos (kept within the list) the current row and scrolls it into view.</summary>
        private void move(int pos)
        {
            int old = currPos;
            currPos = Math.Max(0, Math.Min(pos, listHap - 1));
            if (startPos > currPos)
                startPos = currPos;
            if (currPos >= startPos + pageLineCount)
                startPos = currPos - pageLineCount + 1;
            startPos = Math.Max(0, Math.Min(startPos, listHap - pageLineCount));
            Invalidate();
            if (currPos != old && selectedIndexChanged != null)
                selectedIndexChanged();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            listItemChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int x = startX;
            foreach (ControlListViewHeader h in header)
            {
                DrawClass.WinDrawText(e.Graphics, x, 2, h.width, headHeight - 2, h.text, h.color, backColor, font, h.format);
                e.Graphics.DrawRectangle(Pens.Gray, x, 0, h.width - 1, headHeight - 1);
                x += h.width;
            }
            DrawClass.gcls(e.Graphics, x, 0, Width, headHeight, backColor);

            if (bOwnerDraw && paintMessage != null)
                paintMessage(e.Graphics, e.ClipRectangle);
            else
                DrawClass.gcls(e.Graphics, 0, headHeight, Width, Height, backColor);

            if (listHap > 0)
                using (Pen p = new Pen(SystemColors.Highlight, 2))
                    e.Graphics.DrawRectangle(p, startX + 1, headHeight + (currPos - startPos) * fontY, x - startX - 2, fontY);
        }

        /// <summary>The header whose right border lies within 3 pixels of px, or null.</summary>
        private ControlListViewHeader headerAtBorder(int px)
        {
            int x = startX;
            foreach (ControlListViewHeader h in header)
            {
                if (Math.Abs(px - (x + h.width)) <= 3)
                {
                    dragLeft = x;
                    return h;
                }
                x += h.width;
            }
            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Y < headHeight)
            {
                dragHeader = headerAtBorder(e.X);
                return;
            }
            int pos = startPos + (e.Y - headHeight) / fontY;
            if (pos < listHap)
                move(pos);
            if (e.Button == MouseButtons.Right && contextMenu != null)
                contextMenu.Show(this, e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (dragHeader != null)
            {
                dragHeader.width = Math.Max(8, e.X - dragLeft);
                Invalidate();
            }
            Cursor = (dragHeader != null || (e.Y < headHeight && headerAtBorder(e.X) != null)) ? Cursors.VSplit : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragHeader = null;
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Y >= headHeight && doubleClick != null)
                doubleClick();
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            move(currPos - e.Delta / SystemInformation.MouseWheelScrollDelta);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return keyData == Keys.Up || keyData == Keys.Down || base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Up: move(currPos - 1); break;
                case Keys.Down: move(currPos + 1); break;
                case Keys.PageUp: move(currPos - pageLineCount); break;
                case Keys.PageDown: move(currPos + pageLineCount); break;
                case Keys.Home: move(0); break;
                case Keys.End: move(listHap - 1); break;
            }
        }
    }
}
