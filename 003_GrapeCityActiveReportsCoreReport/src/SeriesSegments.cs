/*
 * Builds step-shaped paths from x/y points: each pair of consecutive points becomes one segment of
 * three or four vertices that moves along one axis and then the other, chosen by the series kind
 * and the Reversed flag. All the work happens once, in Init, at construction. Results are kept
 * both per segment and as flattened Xs/Ys lists that join the segments into one path. The source
 * lists stay reachable through _originXs and _originYs.
 */
using System.Collections.Generic;
namespace GrapeCity . ActiveReports . Core . ReportItems . Chart . Legends { internal
class SeriesSegments : ITypedPointSeries , IPointSeries , ISegmentsProvider { protected readonly string SeriesKind ;
/// <summary>
/// Reversed flips which of the two three-vertex kinds moves in x first, and moves the midpoint
/// kind's halfway value from x to y.
/// </summary>
protected readonly bool Reversed ; protected readonly List < double > SourceXs ;
/// <summary>
/// XValues and YValues hold the whole path, with the segments joined end to end and no shared
/// vertex repeated.
/// </summary>
protected readonly List < double > SourceYs ; protected List < double > XValues ;
protected List < double > YValues ; protected List < List < double >> SegmentXLists ;
protected List < List < double >> SegmentYLists ; public SeriesSegments (
System . Collections . Generic . List < double > xs , System . Collections .
Generic . List < double > ys , string type , bool reversed ) { SourceXs = xs ;
// The source lists are kept by reference. Init is virtual and runs last here, so an override runs
// before a derived constructor's body.
SourceYs = ys ; SeriesKind = type ; Reversed = reversed ; XValues = new System . Collections .
Generic . List < double > ( ) ; YValues = new System . Collections . Generic . List <
double > ( ) ; SegmentXLists = new System . Collections . Generic . List < System . Collections
. Generic . List < double >> ( ) ; SegmentYLists = new System . Collections . Generic . List <
System . Collections . Generic . List < double >> ( ) ; Init ( ) ; } public
System . Collections . Generic . List < double > _originXs { get { return SourceXs ; }
} public System . Collections . Generic . List < double > _originYs { get {
return SourceYs ; } } public string Type { get { return SeriesKind ; } } public System .
Collections . Generic . List < double > Xs { get { return XValues ; } } public
System . Collections . Generic . List < double > Ys { get { return YValues ; } }
/// <summary>
/// The accessors hand out the internal lists themselves; _getSegmentCount takes the smaller count,
/// and Init always pushes x and y lists in pairs.
/// </summary>
public System . Collections . Generic . List < System . Collections . Generic .
List < double >> _getSegmentXs ( ) { return SegmentXLists ; } public System . Collections
. Generic . List < System . Collections . Generic . List < double >> _getSegmentYs
( ) { return SegmentYLists ; } public double _getSegmentCount ( ) { return MathHelper . smaller (
SegmentXLists . Count , SegmentYLists . Count ) ; } public bool _isEmpty ( ) { return
SegmentXLists . every < List < double >> ( ( list ) => list . Count == 0 ) &&
SegmentYLists . every < List < double >> ( ( list ) => list . Count == 0 ) ; }
/// <summary>
/// Only the first pointCount points are used, so extra values in the longer list are ignored, and
/// each of the pointCount minus 1 pairs gives one segment.
/// </summary>
protected virtual void Init ( ) { double pointCount = MathHelper . smaller ( SourceXs . Count ,
SourceYs . Count ) ; if ( pointCount < 2 ) { SegmentXLists . Push ( SourceXs ) ;
// With zero or one point, the source lists themselves become the single segment and Xs/Ys, so all
// of these share the same list objects.
SegmentYLists . Push ( SourceYs ) ; XValues = SourceXs ; YValues = SourceYs ; return ; }
// X changes first: (0,1),(10,5) gives (0,1),(10,1),(10,5).
if ( ( Reversed && SeriesKind == TextResources . DecodeText ( "" , 61241 ) ) || ( ! Reversed &&
SeriesKind == TextResources . DecodeText ( "" , 62718 ) ) ) { for ( int i = 0 ; i <
pointCount - 1 ; i ++ ) { var segmentXs = new List < double > ( ) ; var segmentYs =
new List < double > ( ) ; segmentXs . Push ( SourceXs . Get ( i ) ) ; segmentXs . Push (
SourceXs . Get ( i + 1 ) ) ; segmentXs . Push ( SourceXs . Get ( i + 1 ) ) ;
segmentYs . Push ( SourceYs . Get ( i ) ) ; segmentYs . Push ( SourceYs . Get ( i ) ) ;
segmentYs . Push ( SourceYs . Get ( i + 1 ) ) ; SegmentXLists . Push ( segmentXs ) ;
// Later segments drop their first vertex, which equals the previous segment's last one: with
// points (0,1),(10,5),(20,2), Xs becomes 0,10,10,20,20.
SegmentYLists . Push ( segmentYs ) ; if ( i != 0 ) { XValues . Push ( segmentXs .
slice ( 1 ) . toArray ( ) ) ; YValues . Push ( segmentYs . slice ( 1 ) . toArray ( ) ) ; }
else { XValues . Push ( segmentXs . toArray ( ) ) ; YValues . Push ( segmentYs .
toArray ( ) ) ; } } return ; } if ( ( Reversed && SeriesKind == TextResources . DecodeText
( "" , 62718 ) ) || ( ! Reversed && SeriesKind == TextResources . DecodeText ( "" , 61241
) ) ) { for ( int i = 0 ; i < pointCount - 1 ; i ++ ) { var segmentXs = new List <
double > ( ) ; var segmentYs = new List < double > ( ) ; segmentXs . Push ( SourceXs .
Get ( i ) ) ; segmentXs . Push ( SourceXs . Get ( i ) ) ; segmentXs . Push ( SourceXs .
Get ( i + 1 ) ) ; segmentYs . Push ( SourceYs . Get ( i ) ) ; segmentYs . Push (
SourceYs . Get ( i + 1 ) ) ; segmentYs . Push ( SourceYs . Get ( i + 1 ) ) ;
// Y changes first: (0,1),(10,5) gives (0,1),(0,5),(10,5).
SegmentXLists . Push ( segmentXs ) ; SegmentYLists . Push ( segmentYs ) ; if ( i != 0 )
{ XValues . Push ( segmentXs . slice ( 1 ) . toArray ( ) ) ; YValues . Push ( segmentYs
. slice ( 1 ) . toArray ( ) ) ; } else { XValues . Push ( segmentXs . toArray ( ) ) ;
// Reversed midpoint kind: y turns halfway, so (0,1),(10,5) has mid 1 + (5 - 1)/2 = 3 and gives
// (0,1),(0,3),(10,3),(10,5).
YValues . Push ( segmentYs . toArray ( ) ) ; } } return ; } if ( Reversed && SeriesKind ==
TextResources . DecodeText ( "" , 58851 ) ) { for ( int i = 0 ; i < pointCount - 1 ; i ++
) { var mid = SourceYs . Get ( i ) + ( SourceYs . Get ( i + 1 ) - SourceYs . Get ( i ) )
/ 2 ; var segmentXs = new List < double > ( ) ; var segmentYs = new List < double > ( ) ;
segmentXs . Push ( SourceXs . Get ( i ) ) ; segmentXs . Push ( SourceXs . Get ( i ) ) ;
segmentXs . Push ( SourceXs . Get ( i + 1 ) ) ; segmentXs . Push ( SourceXs . Get ( i +
1 ) ) ; segmentYs . Push ( SourceYs . Get ( i ) ) ; segmentYs . Push ( mid ) ;
segmentYs . Push ( mid ) ; segmentYs . Push ( SourceYs . Get ( i + 1 ) ) ;
SegmentXLists . Push ( segmentXs ) ; SegmentYLists . Push ( segmentYs ) ; if ( i != 0 )
{ XValues . Push ( segmentXs . slice ( 1 ) . toArray ( ) ) ; YValues . Push ( segmentYs
. slice ( 1 ) . toArray ( ) ) ; } else { XValues . Push ( segmentXs . toArray ( ) ) ;
// Midpoint kind, not reversed: x turns halfway, so (0,1),(10,5) has mid 5 and gives
// (0,1),(5,1),(5,5),(10,5).
YValues . Push ( segmentYs . toArray ( ) ) ; } } return ; } if ( ! Reversed && SeriesKind ==
TextResources . DecodeText ( "" , 58851 ) ) { for ( int i = 0 ; i < pointCount - 1 ; i ++
) { var mid = SourceXs . Get ( i ) + ( SourceXs . Get ( i + 1 ) - SourceXs . Get ( i ) )
/ 2 ; var segmentXs = new List < double > ( ) ; var segmentYs = new List < double > ( ) ;
segmentXs . Push ( SourceXs . Get ( i ) ) ; segmentXs . Push ( mid ) ; segmentXs .
Push ( mid ) ; segmentXs . Push ( SourceXs . Get ( i + 1 ) ) ; segmentYs . Push (
SourceYs . Get ( i ) ) ; segmentYs . Push ( SourceYs . Get ( i ) ) ; segmentYs . Push (
SourceYs . Get ( i + 1 ) ) ; segmentYs . Push ( SourceYs . Get ( i + 1 ) ) ;
SegmentXLists . Push ( segmentXs ) ; SegmentYLists . Push ( segmentYs ) ; if ( i != 0 )
{ XValues . Push ( segmentXs . slice ( 1 ) . toArray ( ) ) ; YValues . Push ( segmentYs
. slice ( 1 ) . toArray ( ) ) ; } else { XValues . Push ( segmentXs . toArray ( ) ) ;
// With two or more points and a kind that matches no branch, the segment lists and Xs/Ys stay
// empty.
YValues . Push ( segmentYs . toArray ( ) ) ; } } } } } }
