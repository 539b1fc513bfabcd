using System.Drawing;
using System.IO;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The engine side of a control: what the layout of a section asks of every control (and of the
    /// report's watermark) while it sizes, cuts, saves, restores and draws it.
    /// </summary>
    public interface WatermarkImage
    {
        /// <summary>Starts a new identity for the next record.</summary>
        void NewIdentity(int cookie);

        /// <summary>Draws the part of the control between startPos and endPos (inches from its top).</summary>
        void Render(DrawCanvas page, PointF pageOffset, float startPos, float endPos);

        bool SupportsFlexSize();

        /// <summary>Gives the size the content needs; true when it differs from the size given.</summary>
        bool FlexSize(ref SizeF size);

        bool CalcCut(ref float pos);

        bool CanCut(float pos);

        void SetDefaultBoundValue(object val);

        void SetSecondaryBoundValue(object val);

        void QuickSave(BinaryWriter binWriter);

        void QuickLoad(BinaryReader binReader);
    }
}
