/*
 * Adds a drawings part to the worksheet part and fills it. Each picture gets its own image part,
 * and each line becomes a connection shape. Both kinds are wrapped by Anchor in a two-cell anchor,
 * whose offsets ColumnOffset and RowOffset turn from cell fractions into EMUs. The method returns
 * the sheet's drawing element, which holds the relationship id of the new part.
 */
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using GrapeCity.SpreadBuilder;
using GrapeCity.SpreadBuilder.Imaging;
using A = DocumentFormat.OpenXml.Drawing;
using S = DocumentFormat.OpenXml.Spreadsheet;
using Xdr = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace VELROVEX.ActiveReports.SpreadBuilder.OpenXmlConversion
{
	internal partial class OpenXmlExporter
	{
		/// <summary>
		/// Writes the pictures and lines of a sheet to its drawing part, each anchored to the cells
		/// it spans.
		/// </summary>
		static S.Drawing WriteDrawing(Workbook workbook, DDSheet sheet, WorksheetPart part)
		{
			var drawingsPart = part.AddNewPart<DrawingsPart>();
			var drawing = new Xdr.WorksheetDrawing();
			// Ids start at 1 and continue from the pictures into the lines, so no two shapes on
			// the sheet share an id or a name.
			uint id = 1;
			foreach (var image in sheet.imagesList)
			{
				// The image part type follows the blip type, and the part is filled from the
				// image's byte array.
				var imagePart = drawingsPart.AddImagePart(SpreadsheetHelper.ToImagePartType(image.BlipType));
				using (var data = new MemoryStream(image.Data))
					imagePart.FeedData(data);
				// The offset stays zero because the anchor places the shape. The extents convert
				// the display size from pixels to EMUs.
				var properties = new Xdr.ShapeProperties(
					new A.Transform2D(new A.Offset { X = 0, Y = 0 }, new A.Extents { Cx = (long)SpreadsheetHelper.IntPixelsToEmus(image.displayWidth), Cy = (long)SpreadsheetHelper.IntPixelsToEmus(image.displayHeight) }),
					new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle });
				// An outline is added only when tail.lns is not 255. Substring(2) drops the first
				// two hex digits of the ARGB string and leaves six for the RGB value, and the
				// width is the line weight times EMUs per point.
				if (image.tail.lns != 255)
					properties.Append(new A.Outline(new A.SolidFill(new A.RgbColorModelHex { Val = image.biff8linecolor.ToArgbHex().Substring(2) }),
						new A.PresetDash { Val = SpreadsheetHelper.ToImageLineDash((ImageLineStyle)image.biff8linestyle) }) { Width = (int)(image.biff8lineweight * SpreadsheetHelper.EMUS_PER_POINT) });
				// The blip embeds the image part through its relationship id, and Stretch makes
				// the image fill the shape.
				var picture = new Xdr.Picture(
					new Xdr.NonVisualPictureProperties(new Xdr.NonVisualDrawingProperties { Id = id, Name = "Picture " + id }, new Xdr.NonVisualPictureDrawingProperties()),
					new Xdr.BlipFill(new A.Blip { Embed = drawingsPart.GetIdOfPart(imagePart) }, new A.Stretch(new A.FillRectangle())),
					properties);
				// MoveWithCells maps to a two-cell edit mode, and any other anchor type maps to
				// one-cell.
				drawing.Append(Anchor(workbook, sheet, image.head, picture, image.AnchorType == AnchorType.MoveWithCells ? Xdr.EditAsValues.TwoCell : Xdr.EditAsValues.OneCell));
				id++;
			}
			foreach (var line in sheet.m_linelist)
			{
				// The width is the line weight converted from points to EMUs.
				var outline = new A.Outline(new A.SolidFill(new A.RgbColorModelHex { Val = line.biff8linecolor.ToArgbHex().Substring(2) }))
				{
					Width = line.biff8lineweight * SpreadsheetHelper.EMUS_PER_POINT
				};
				// OldTransparent lines get no preset dash. Arrowheads are appended only for the
				// ends that have one.
				if ((LineStyles)line.biff8linestyle != LineStyles.OldTransparent)
					outline.Append(new A.PresetDash { Val = SpreadsheetHelper.ToPresetLineDash((LineStyles)line.biff8linestyle) });
				if (line.ah.hasstart)
					outline.Append(new A.HeadEnd { Type = SpreadsheetHelper.ToLineEndValue((LineArrowHeadStyles)line.ah.startstyle), Width = line.ah.startwidth.ToLineEndWidthValues(), Length = line.ah.startlength.ToLineEndLengthValues() });
				if (line.ah.hasend)
					outline.Append(new A.TailEnd { Type = SpreadsheetHelper.ToLineEndValue((LineArrowHeadStyles)line.ah.endstyle), Width = line.ah.endwidth.ToLineEndWidthValues(), Length = line.ah.endlength.ToLineEndLengthValues() });
				// Quadrants 1 and 3 run from bottom-left to top-right, so the line is flipped.
				var transform = new A.Transform2D(new A.Offset { X = 0, Y = 0 }, new A.Extents { Cx = 0, Cy = 0 });
				if (line.tail.iqu == 1 || line.tail.iqu == 3)
					transform.VerticalFlip = true;
				var shape = new Xdr.ConnectionShape(
					new Xdr.NonVisualConnectionShapeProperties(new Xdr.NonVisualDrawingProperties { Id = id, Name = "Line " + id }, new Xdr.NonVisualConnectorShapeDrawingProperties()),
					new Xdr.ShapeProperties(transform, new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Line }, outline));
				// fAutoSize takes precedence and gives TwoCell. Otherwise fMove gives OneCell, and
				// neither flag gives Absolute.
				drawing.Append(Anchor(workbook, sheet, line.head, shape, line.head.grbit.fAutoSize ? Xdr.EditAsValues.TwoCell : line.head.grbit.fMove ? Xdr.EditAsValues.OneCell : Xdr.EditAsValues.Absolute));
				id++;
			}
			drawingsPart.WorksheetDrawing = drawing;
			return new S.Drawing { Id = part.GetIdOfPart(drawingsPart) };
		}

		/// <summary>
		/// The from-marker uses colL, rwT, dxL and dyT, and the to-marker uses colR, rwB, dxR and
		/// dyB, with indexes written as zero-based decimal strings. For example, dxL 512 gives half
		/// the column width in EMUs (512/1024), and dyT 128 gives half the row height (128/256).
		/// </summary>
		static Xdr.TwoCellAnchor Anchor(Workbook workbook, DDSheet sheet, ObjectAnchor head, DocumentFormat.OpenXml.OpenXmlElement shape, Xdr.EditAsValues editAs) =>
			new Xdr.TwoCellAnchor(
				new Xdr.FromMarker(new Xdr.ColumnId(head.colL.ToString()), new Xdr.ColumnOffset(ColumnOffset(workbook, sheet, head.colL, head.dxL)),
					new Xdr.RowId(head.rwT.ToString()), new Xdr.RowOffset(RowOffset(sheet, head.rwT, head.dyT))),
				new Xdr.ToMarker(new Xdr.ColumnId(head.colR.ToString()), new Xdr.ColumnOffset(ColumnOffset(workbook, sheet, head.colR, head.dxR)),
					new Xdr.RowId(head.rwB.ToString()), new Xdr.RowOffset(RowOffset(sheet, head.rwB, head.dyB))),
				shape,
				new Xdr.ClientData()) { EditAs = editAs };

		/// <summary>
		/// An offset in 1/1024 of the column width, in EMUs.
		/// </summary>
		static string ColumnOffset(Workbook workbook, DDSheet sheet, int column, short offset) =>
			((long)(offset / 1024f * SpreadsheetHelper.ColumnWidthToEmus(sheet.ColInfos.GetColumnWidth((short)column), workbook.PixelsPerChar))).ToString();

		/// <summary>
		/// An offset in 1/256 of the row height, in EMUs.
		/// </summary>
		static string RowOffset(DDSheet sheet, int row, short offset) =>
			((long)(offset / 256f * SpreadsheetHelper.TwipsToEmus(sheet.GetRowHeight(row)))).ToString();
	}
}
