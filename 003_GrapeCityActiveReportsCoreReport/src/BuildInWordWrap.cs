/*
 * Draws and measures chart legend text through pluggable render APIs. The wrapped-text drawer asks
 * the plugin registry for a measuring API, falls back to a word-wrap measurer built on the given
 * wrap policy, and then lays out the measured lines. A second drawer lays out lines that were
 * measured earlier, and single-line drawing and measuring types handle the one-line case. The
 * word-wrap measurer splits text on newlines, turns each paragraph into lines by overflow mode,
 * and adds up line sizes along the writing direction. A conditional formatting registry lazily
 * creates one shared default set and returns the first non-null rule its plugin builders produce.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    /// <summary>
    /// Draws text that still needs measuring; the plugin collection kept here is only used to look
    /// up the measurer.
    /// </summary>
    internal class WrappedTextDrawer:IMultiLineStringRenderApi,IRenderApi {
        private PluginCollection plugins;
        public WrappedTextDrawer(PluginCollection pluginCollection) {
            Api=TextResources.DecodeText("",59051);
            plugins=pluginCollection;
        }
        /// <summary>
        /// Looks up a render API by a decoded name, passing the stored plugins. Only a result that
        /// implements IMeasureRenderApi is returned.
        /// </summary>
        protected IMeasureRenderApi ResolveTextLayout(ITextWrapPolicy wrapPolicy) {
            var measurer=RenderApiRegistry._buildInRenderApiBuilders().renderApi(TextResources.DecodeText("",60471),null,plugins);
            if(measurer!=null) {
                if(measurer is IMeasureRenderApi) {
                    return measurer as IMeasureRenderApi;
                }
            }
            // A missing API, or one of another type, falls back to a fresh word-wrap measurer, so
            // the wrap policy only matters on this path.
            return new WordWrapTextMeasurer(wrapPolicy);
        }
        private void DrawLines(IRenderer2 renderer,ITextWrapPolicy wrapPolicy,string text,IRectangle bounds,TextOverflow overflow,HAlign align,List<string> wrapOptions){
            var measurer=ResolveTextLayout(wrapPolicy);
            // Vertical mode measures against the box height and lays lines out leftward from the
            // right edge, lowering x by each line's width before drawing. Horizontal mode measures
            // against the width and raises top by each line's height before drawing, so each
            // string is placed at the bottom of its own slot. Near is the default branch. Center
            // divides the spare space by the ChartDataLoader.GetDoubleValue(16) value, and Far
            // uses all of it: width 100 and line width 40 put a Far line at left+60.
            var mode = renderer.textWritingMode;if(mode==TextWritingMode.Vertical){var x=bounds.right;var y=bounds.Top;var metrics=measurer.measureMultiLineString(renderer,text,bounds.height,overflow,wrapOptions);var lines=metrics.lineMetricsResults.GetEnumerator();try{while(lines.MoveNext()){var line=lines.Current;x-=line.Size.width;if(align==HAlign.Center){renderer.drawString(line.Text,x-line.Size.width,y+(bounds.height-line.Size.height)/ChartDataLoader.GetDoubleValue(16));}else if(align==HAlign.Far){renderer.drawString(line.Text,x-line.Size.width,y+bounds.height-line.Size.height);}else{renderer.drawString(line.Text,x-line.Size.width,y);}}}finally{lines.Dispose();}}else{var left=bounds.Left;var top=bounds.Top;var metrics=measurer.measureMultiLineString(renderer,text,bounds.width,overflow,wrapOptions);var lines=metrics.lineMetricsResults.GetEnumerator();try{while(lines.MoveNext()){var line=lines.Current;top+=line.Size.height;if(align==HAlign.Center){renderer.drawString(line.Text,left+(bounds.width-line.Size.width)/ChartDataLoader.GetDoubleValue(16),top);}else if(align==HAlign.Far){renderer.drawString(line.Text,left+bounds.width-line.Size.width,top);}else{renderer.drawString(line.Text,left,top);}}}finally{lines.Dispose();}}
        }
        /// <summary>
        /// Null or empty text draws nothing. startGroup and endGroup run under the same
        /// clip-or-transform test, so a group is opened and closed only when one of them is given.
        /// </summary>
        public void drawMultiLineString(IRenderer2 renderer,ITextWrapPolicy wrapPolicy,string text,IRectangle bounds,TextOverflow overflow,HAlign align,IRegion clip=null,IMatrix transform=null,List<string> wrapOptions=null){if(EnumHelpers._isNullOrEmptyString(text)){return;}if(clip!=null||transform!=null){renderer.startGroup(null,clip,transform);}DrawLines(renderer,wrapPolicy,text,bounds,overflow,align,wrapOptions);if(clip!=null||transform!=null){renderer.endGroup();}}
        public string Api {
            get {return api;}
            private set {api=value;}
        }
        private string api;
    }
    /// <summary>
    /// Lays out lines a caller has already measured, with the same placement rules as the
    /// wrapped-text drawer but no measuring step.
    /// </summary>
    internal class MultiLineDrawer:IMultiLinesRenderApi,IRenderApi {
        /// <summary>
        /// Shared instance; the type keeps no state apart from its Api name.
        /// </summary>
        public static readonly MultiLineDrawer _drawMultiLinesRenderApi=new MultiLineDrawer();
        public MultiLineDrawer() {
            Api=TextResources.DecodeText("",61679);
        }
        private void DrawLines(IRenderer2 renderer,List<ITextMetricsLine> lines,IRectangle bounds,HAlign align) {
            if(lines==null) {
                return;
            }
                // The horizontal branch comes first and returns early. The vertical branch moves
                // right to left from bounds.right, and horizontal lines stack downward from
                // bounds.Top.
                var mode = renderer.textWritingMode;if(mode!=TextWritingMode.Vertical){var left=bounds.Left;var top=bounds.Top;var enumerator=lines.GetEnumerator();try{while(enumerator.MoveNext()){var line=enumerator.Current;top+=line.Size.height;if(align==HAlign.Center){renderer.drawString(line.Text,left+(bounds.width-line.Size.width)/ChartDataLoader.GetDoubleValue(16),top);}else if(align==HAlign.Far){renderer.drawString(line.Text,left+bounds.width-line.Size.width,top);}else{renderer.drawString(line.Text,left,top);}}}finally{enumerator.Dispose();}return;}else{var x=bounds.right;var y=bounds.Top;var enumerator=lines.GetEnumerator();try{while(enumerator.MoveNext()){var line=enumerator.Current;x-=line.Size.width;if(align==HAlign.Center){renderer.drawString(line.Text,x-line.Size.width,y+(bounds.height-line.Size.height)/ChartDataLoader.GetDoubleValue(16));}else if(align==HAlign.Far){renderer.drawString(line.Text,x-line.Size.width,y+bounds.height-line.Size.height);}else{renderer.drawString(line.Text,x-line.Size.width,y);}}}finally{enumerator.Dispose();}}
        }
        /// <summary>
        /// A null list returns before any group is opened, so no endGroup is left unpaired.
        /// </summary>
        public void drawMultiLines(IRenderer2 renderer,List<ITextMetricsLine> lines,IRectangle bounds,HAlign align,IRegion clip=null,IMatrix transform=null){if(lines==null){return;}if(clip!=null||transform!=null){renderer.startGroup(null,clip,transform);}DrawLines(renderer,lines,bounds,align);if(clip!=null||transform!=null){renderer.endGroup();}}
        public string Api {
            get {return api;}
            private set {api=value;}
        }
        private string api;
    }
    /// <summary>
    /// Draws one line of text; unlike the multi-line drawers, it hands clip and transform straight
    /// to drawString instead of opening a group.
    /// </summary>
    internal class SingleLineStringDrawer:ISingleLineStringRenderApi,IRenderApi {
        public static readonly SingleLineStringDrawer _drawSingleLineStringRenderApi=new SingleLineStringDrawer();
        public SingleLineStringDrawer() {
            Api=TextResources.DecodeText("",60771);
        }
        public void drawSingleLineString(IRenderer2 renderer,string text,double x,double y,IRegion clip=null,IMatrix transform=null){if(EnumHelpers._isNullOrEmptyString(text)){return;}renderer.drawString(text,x,y,clip,transform);}
        public string Api {
            get {return api;}
            private set {api=value;}
        }
        private string api;
    }
    /// <summary>
    /// Measures multi-line text, wrapping, truncating or keeping each paragraph according to the
    /// overflow mode.
    /// </summary>
    internal class WordWrapTextMeasurer:IMeasureRenderApi,IRenderApi {
        private ITextWrapPolicy policy;
        public WordWrapTextMeasurer(ITextWrapPolicy wrapPolicy) {
            wordWrapPolicy=wrapPolicy;
            Api=TextResources.DecodeText("",61147);
        }
        /// <summary>
        /// Asks the policy for wrapped strings within maxLength, then pairs each string with its
        /// measured size in the order the policy returns them.
        /// </summary>
        private List<ITextMetricsLine> BuildLines(IRenderer2 renderer,ITextWrapPolicy wrapPolicy,string text,double maxLength,List<string> wrapOptions) {
            var lines=new List<ITextMetricsLine>();
            var wrapped = wrapPolicy.buildWrappedStrings(renderer,text,maxLength,wrapOptions);using(var enumerator=wrapped.lines.GetEnumerator()){while(enumerator.MoveNext()){var line=enumerator.Current;ArrayExtensions.Push(lines,new ITextMetricsLine[]{new TextLineItem(line,Measure(renderer,line))});}}
            return lines;
        }
        private ITextMetricsLine TruncateLine(IRenderer2 renderer,string text,double maxLength) {
            // Text that fits is returned unchanged. Otherwise the loop searches for the longest
            // prefix that still fits with a hyphen added. It starts with the whole text; after a
            // fit, fitted grows by step and step resets to the remaining length. After a miss,
            // step shrinks by the divisor but stays at least 1, and a miss at step 1 ends the
            // search. If no prefix fits, it tries one character plus a hyphen, then "-", then
            // "...", then "", and finally returns empty text with zero width and the last measured
            // height.
            var mode = renderer.textWritingMode;bool vertical;if(mode==TextWritingMode.Vertical){vertical=true;}else{vertical=false;}var size=Measure(renderer,text);if(!((size.height<=maxLength&&vertical)||(!vertical&&size.width<=maxLength))){ISize fittedSize=new RegionSize(0,0);var fitted=0.0;var fittedText="";double step=text.Length;do{var attempt=StringExtensions.substring(text,0,fitted+step)+'-';size=Measure(renderer,attempt);if((size.height<=maxLength&&vertical)||(!vertical&&size.width<=maxLength)){fitted+=step;step=text.Length-fitted;fittedText=attempt;fittedSize=size;continue;}if(step==1){break;}if(step>0){step=MathHelper.floor(step/ChartDataLoader.GetDoubleValue(16));if(step<1){step=1;}}}while(step>0);if(fitted<=0){fitted=1;var candidate=StringExtensions.substring(text,0,fitted)+'-';size=Measure(renderer,candidate);if((size.height<=maxLength&&vertical)||(!vertical&&size.width<=maxLength)){return new TextLineItem(StringExtensions.substring(text,0,fitted)+'-',size);}candidate="-";size=Measure(renderer,candidate);if((size.height<=maxLength&&vertical)||(!vertical&&size.width<=maxLength)){return new TextLineItem("-",size);}var ellipsis="...";size=Measure(renderer,ellipsis);if((size.height<=maxLength&&vertical)||(!vertical&&size.width<=maxLength)){return new TextLineItem("...",size);}var empty="";size=Measure(renderer,empty);if((size.height<=maxLength&&vertical)||(!vertical&&size.width<=maxLength)){return new TextLineItem("",size);}return new TextLineItem("",new RegionSize(0,size.height));}else{return new TextLineItem(fittedText,fittedSize);}}
            return new TextLineItem(text,size);
        }
        /// <summary>
        /// Empty text is measured as "" with its extent along the writing direction set to zero, so
        /// an empty line keeps its cross-direction size but takes no length.
        /// </summary>
        private ISize Measure(IRenderer2 renderer,string text) {
            ISize size;if(text.Length<=0){size=renderer.measureString("");var mode = renderer.textWritingMode;if(mode==TextWritingMode.Vertical){size.height=0;}else{size.width=0;}return size;}else{return renderer.measureString(text);}
        }
        /// <summary>
        /// The policy given at construction, used for Overlap wrapping.
        /// </summary>
        public ITextWrapPolicy wordWrapPolicy {
            get {return policy;}
            private set {policy=value;}
        }
        public ITextMetricsResult measureMultiLineString(IRenderer2 renderer,string text,double maxLength,TextOverflow overflow,List<string> wrapOptions) {
            // Null text yields no lines and a zero size. Empty text yields one empty line sized by
            // measuring "Tg". Overlap wraps each paragraph into several lines, Truncate yields one
            // cut line per paragraph, and any other mode keeps the paragraph whole. The total sums
            // line extents along the writing direction and takes the largest across it. For
            // example, horizontal lines of 20x12 and 35x12 give 35x24.
            if(text==null){return new MultiLineMetricsResult(new List<ITextMetricsLine>(),new RegionSize(0,0));}var mode = renderer.textWritingMode;bool vertical;if(mode==TextWritingMode.Vertical){vertical=true;}else{vertical=false;}var result=new MultiLineMetricsResult(new List<ITextMetricsLine>(),new RegionSize(0,0));if(text.Length<=0){var emptyLine=new TextLineItem("",Measure(renderer,"Tg"));return new MultiLineMetricsResult(new List<ITextMetricsLine>{emptyLine},emptyLine.Size);}var paragraphs=StringExtensions.split(text,"\n");using(var enumerator=paragraphs.GetEnumerator()){while(enumerator.MoveNext()){var paragraph=enumerator.Current;if(overflow==TextOverflow.Overlap){ArrayExtensions.Push(result.lineMetricsResults,ArrayExtensions.toArray(BuildLines(renderer,wordWrapPolicy,paragraph,maxLength,wrapOptions)));}else if(overflow==TextOverflow.Truncate){ArrayExtensions.Push(result.lineMetricsResults,new ITextMetricsLine[]{TruncateLine(renderer,paragraph,maxLength)});}else{ArrayExtensions.Push(result.lineMetricsResults,new ITextMetricsLine[]{new TextLineItem(paragraph,Measure(renderer,paragraph))});}}}var lines=result.lineMetricsResults.GetEnumerator();try{while(lines.MoveNext()){var line=lines.Current;if(vertical){result.Size.width+=line.Size.width;if(result.Size.height<line.Size.height){result.Size.height=line.Size.height;}}else{result.Size.height+=line.Size.height;if(result.Size.width<line.Size.width){result.Size.width=line.Size.width;}}}}finally{lines.Dispose();}return result;
        }
        public string Api {
            get {return api;}
            private set {api=value;}
        }
        private string api;
    }
    /// <summary>
    /// Measures a single line with no wrapping or truncation.
    /// </summary>
    internal class SingleLineTextMeasurer:IMeasureSingleLineRenderApi,IRenderApi {
        public static readonly SingleLineTextMeasurer _measureSingleLineStringRenderApi=new SingleLineTextMeasurer();
        public SingleLineTextMeasurer() {
            Api=TextResources.DecodeText("",63060);
        }
        /// <summary>
        /// Null gives a zero size.
        /// </summary>
        public ISize measureSingleLineString(IRenderer2 renderer,string text){
            if(text == null) {
                return new RegionSize(0,0);
            }
            if(text.Length <= 0) {
                // Empty text is measured as a decoded sample string, then zeroed along the writing
                // direction, so only the cross-direction size remains.
                ISize size = renderer.measureString(TextResources.DecodeText("",58912));
                var mode = renderer.textWritingMode;if(mode==TextWritingMode.Vertical){size.height=0;}else{size.width=0;}return size;
            }
            return renderer.measureString(text);
        }
        public string Api {
            get {return api;}
            private set {api=value;}
        }
        private string api;
    }
    /// <summary>
    /// Holds the plugins that can build conditional formatting rules.
    /// </summary>
    internal class ConditionalFormattingRuleBuilderSet:PluginRegistryBase<IConditionalFormattingRuleBuilderHost> {
        public const string _pluginType="ConditionalFormattingRule";
        /// <summary>
        /// Cached default set, created on first request.
        /// </summary>
        private static ConditionalFormattingRuleBuilderSet defaultBuilders;
        /// <summary>
        /// Synchronized locks the type for this static method, so concurrent first calls still
        /// create only one default set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static ConditionalFormattingRuleBuilderSet _defaultBuildInConditionalFormattingRuleBuilders() {
            if(defaultBuilders==null) {
                defaultBuilders=new ConditionalFormattingRuleBuilderSet(new List<IConditionalFormattingRuleBuilderHost>(),TextResources.DecodeText("",59612));
            }
            return defaultBuilders;
        }
        public ConditionalFormattingRuleBuilderSet(List<IConditionalFormattingRuleBuilderHost> builders,string name):base(builders,name) {
        }
        /// <summary>
        /// Plugins that are not rule builder hosts become null items.
        /// </summary>
        protected override IConditionalFormattingRuleBuilderHost CreateItem(IPlugin plugin) {
            if(plugin is IConditionalFormattingRuleBuilderHost) {
                return plugin as IConditionalFormattingRuleBuilderHost;
            }
            return null;
        }
        /// <summary>
        /// Tries each resolved builder in turn and returns the first non-null rule; if no builder
        /// produces one, the result is null.
        /// </summary>
        public IConditionalFormattingRule _conditionalFormattingRule(OverlayRule rule,List<IPluginConfig> configs,PluginCollection plugins=null) {
            foreach(var entry in Resolve(configs,plugins)) {if(entry.item.buildConditionalFormattingRule(rule,configs,plugins) is var result && result!=null) {
                return result;
            }}
            return null;
        }
    }
}
