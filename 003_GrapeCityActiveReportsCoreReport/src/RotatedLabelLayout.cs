/*
 * Lays out axis tick labels over a fixed number of rows, putting label i in row i % rowCount; with
 * 3 rows, labels 0, 3 and 6 share row 0. Axes with a multi-field category dimension skip this
 * entirely and use the base TickLabelLayout behaviour. Both size methods take the widest row as
 * the width and add the row heights together. _layout places rows one after another, shrinking the
 * remaining area by each row's rotated extent.
 */
using System;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class RotatedLabelLayout : TickLabelLayout {
        /// <summary>
        /// A value of 0 makes every method return a zero size or do nothing, which also avoids a
        /// modulo by zero.
        /// </summary>
        private readonly int rowCount;
        public RotatedLabelLayout(int rows){
            rowCount=rows;
        }
        /// <summary>
        /// Ignores rotation: rows measuring 40x10 and 60x12 give 60 wide and 22 high.
        /// </summary>
        public override ISize _calculateMaxLabelSize(IAxisView axis,List<TickLabelView> labels,ILabelLayoutPolicy policy,IRenderSurface renderer,ISize available){
            if(HasMultiFieldCategory(axis))return base._calculateMaxLabelSize(axis,labels,policy,renderer,available);
            if(rowCount==0)return new RegionSize(0,0);
            var rows=new IValueStore<int,List<TickLabelView>>();
            for(int row=0;row<rowCount;row++){
                var rowLabels=new List<TickLabelView>();
                rows._set(row,rowLabels);
            }
            for(var index=0;index<labels.Count;index++){
                var rowLabels=rows._get(index%rowCount);
                ArrayExtensions.Push(rowLabels,new[]{ArrayExtensions.Get(labels,index)});
            }
            RegionSize total=new RegionSize(0,0);
            for(var row=0;row<rowCount;row++){
                ISize rowSize=base._calculateMaxLabelSize(axis,rows._get(row),policy,renderer,available);
                if(rowSize.width>total.width){
                    total.width=rowSize.width;
                }
                total.height+=rowSize.height;
            }
            return total;
        }
        /// <summary>
        /// Like _calculateMaxLabelSize, but each row's size is first turned into the bounding box
        /// of that size rotated by the axis angle.
        /// </summary>
        public override ISize _measure(IAxisView axis,List<TickLabelView> labels,ILabelLayoutPolicy policy,IRenderSurface renderer,ISize available){
            if(HasMultiFieldCategory(axis))return base._measure(axis,labels,policy,renderer,available);
            if(rowCount==0)return new RegionSize(0,0);
            // Paired with restoreTransform before the method returns; there is no early exit
            // between them.
            renderer.beginTransform();
            var rows=new IValueStore<int,List<TickLabelView>>();
            // The label style is applied before measuring so the text sizes reflect it.
            ChartOptionConverter._applyTextStyleOption(renderer,axis._getDefinition()._option.labelStyle);
            for(var row=0;row<rowCount;row++){
                var rowLabels=new List<TickLabelView>();
                rows._set(row,rowLabels);
            }
            for(var index=0;index<labels.Count;index++){
                var rowLabels=rows._get(index%rowCount);
                ArrayExtensions.Push(rowLabels,new[]{ArrayExtensions.Get(labels,index)});
            }
            RegionSize total=new RegionSize(0,0);
            for(var row=0;row<rowCount;row++){
                ISize rowSize=base._calculateMaxLabelSize(axis,rows._get(row),policy,renderer,available);
                var width=rowSize.width;
                var height=rowSize.height;

                double angle=axis._getCorrectAngle().Value;
                if(angle!=0){
                    double radian=angle*System.Math.PI/180;
                    // Bounding box of a rotated rectangle: a 40x10 row at 30° becomes
                    // 40·0.866+10·0.5 ≈ 39.6 wide and 40·0.5+10·0.866 ≈ 28.7 high; at 90° it
                    // becomes 10 by 40.
                    width=rowSize.width*System.Math.Abs(System.Math.Cos(radian))+rowSize.height*System.Math.Abs(System.Math.Sin(radian));
                    height=rowSize.width*System.Math.Abs(System.Math.Sin(radian))+rowSize.height*System.Math.Abs(System.Math.Cos(radian));
                }
                total.width=System.Math.Max(total.width,width);
                total.height+=height;
            }
            renderer.restoreTransform();
            return total;
        }
        /// <summary>
        /// For each row, measures its labels against the area still free, then anchors each label
        /// to that area's bottom edge, or its top edge when a custom label position is set.
        /// </summary>
        public override void _layout(IAxisView axis,List<TickLabelView> labels,ILabelLayoutPolicy policy,IRenderSurface renderer,IRectangle rect,IRenderState state){
            ISize wrappedSize=default(ISize);
            if(HasMultiFieldCategory(axis)){
                base._layout(axis,labels,policy,renderer,rect,state);
                return;
            }
            if(rowCount==0)return;
            renderer.beginTransform();
            ChartOptionConverter._applyTextStyleOption(renderer,axis._getDefinition()._option.textStyle);
            ChartOptionConverter._applyTextStyleOption(renderer,axis._getDefinition()._option.labelStyle);
            var rows=new IValueStore<int,List<TickLabelView>>();
            for(var row=0;row<rowCount;row++){
                var rowLabels=new List<TickLabelView>();
                rows._set(row,rowLabels);
            }
            for(var index=0;index<labels.Count;index++){
                var rowLabels=rows._get(index%rowCount);
                ArrayExtensions.Push(rowLabels,new[]{ArrayExtensions.Get(labels,index)});
            }
            var correctAngle=axis._getCorrectAngle();
            // A missing angle is treated as 0, meaning no rotation.
            var angle=correctAngle!=null ? correctAngle.Value:0;
            var radian=MathHelpers._degreeToRadian(angle);
            var padding=GetLabelPadding(axis);
            var customPosition=HasCustomLabelPosition(axis);
            var area=rect.clone();
            for(var row=0;row<rowCount;row++){
                var rowLabels=rows._get(row);
                double maxHeight=0;
                double maxWidth=0;
                foreach(var label in rowLabels){
                    // Labels are measured only when the axis shows labels; otherwise their size
                    // stays unmeasured and is taken as zero below.
                    var labelPosition=axis._labels();
                    if(labelPosition!=GrapeCity.DataVisualization.Options.AxisPosition.None)
                    {
                        label._setAutoOverflow(axis._autoOverflow);
                        // The wrap size depends on the space left, the number of labels in this
                        // row and the angle, so later rows may wrap differently.
                        wrappedSize=GetWrappedLabelSize(axis,policy,renderer,area.Size,label,rowLabels.Count,angle);
                        label._measure(renderer,wrappedSize);
                        var size=label._textView()._getMeasureInfo().Size;
                        maxHeight=System.Math.Max(size.height,maxHeight);
                        maxWidth=System.Math.Max(size.width,maxWidth);
                    }
                }
                // Vertical room the rotated row takes up: at 0° it equals maxHeight, at 90° it
                // equals maxWidth.
                double extent=maxWidth*System.Math.Sin(System.Math.Abs(radian))+maxHeight*System.Math.Cos(System.Math.Abs(radian));
                foreach(var label in rowLabels){
                    var labelPosition=axis._labels();
                    var size=labelPosition==GrapeCity.DataVisualization.Options.AxisPosition.None ? new RegionSize(0,0):label._textView()._getMeasureInfo().Size;
                    var value=axis._scaleModel._value(label.tick);
                    // A label whose tick has no position on the scale, or a NaN position, is
                    // hidden rather than placed.
                    if(value==null||DoubleHelper.isNaN(value)){
                        label._visible=false;
                        continue;
                    }
                    var point=new Point2D(value.Value,0);
                    if(customPosition)
                    {
                        // With a custom position, the label hangs from its top connecting point,
                        // placed the top padding below the remaining area's top.
                        point.Y=area.Top+padding.Top;
                        label._setRotatedRectangle(RotatedShape._fromTopConnectingPoint(point,size,radian));
                        label._setTextLocation(point);
                        label._setTextAngle(angle);
                        label._layout(renderer,GetBelowLabelRect(point,size,angle),state);
                        continue;
                    }
                    // Otherwise the label rests on its bottom connecting point, placed the bottom
                    // padding above the remaining area's bottom.
                    point.Y=area.bottom-padding.bottom;
                    label._setRotatedRectangle(RotatedShape._fromBottomConnectingPoint(point,size,radian));
                    label._setTextLocation(point);
                    label._setTextAngle(angle);
                    label._layout(renderer,GetAboveLabelRect(point,size,angle),state);
                }
                // The next row gets the area left over: its height always shrinks by extent, and
                // with a custom position its top also moves down by extent, so rows stack
                // downward.
                if(customPosition)area.Top=area.Top+extent;
                area.height=area.height-extent;
            }
            renderer.restoreTransform();
        }
        /// <summary>
        /// True when any dimension uses a category encoding bound to more than one data field.
        /// </summary>
        private bool HasMultiFieldCategory(IAxisView axis){
            foreach(var dimension in axis._getDimensions()){
                var definition=dimension._getDefinition();
                if(definition!=null
                &&definition._getEncodingDefinition()is ICategoryEncoding
                &&definition._getDataFieldDefinitions().Length>1){
                    return true;
                }
            }
            return false;
        }
    }
}
