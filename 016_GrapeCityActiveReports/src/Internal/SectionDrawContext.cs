using System;
using System.Collections.Generic;
using System.Drawing;
using GrapeCity.ActiveReports.Document.Section;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// A class for holding drawing context about a certain section.
	/// </summary>
	class SectionDrawContext : IComparable
	{
		private readonly SectionType _sectionType;
		private readonly Guid _pageIdentifier;
		private readonly int _sectionIdentity;
		private readonly SectionLayoutParameters _parameters;
		/// <summary>
		/// The list is returned by reference through ControlPositions, so callers fill it directly
		/// and share one instance.
		/// </summary>
		private readonly List<ControlPosition> _positions = new List <ControlPosition>();

		public SectionDrawContext(Guid pageIdentifier, SectionType sectionType, int sectionIdentity, SectionLayoutParameters parameters)
		{
			_pageIdentifier = pageIdentifier;
			_sectionType = sectionType;
			_sectionIdentity = sectionIdentity;
			_parameters = parameters;
		}

		public override string ToString()
		{
			// Shows the type, the page offset and the identity, which are enough to tell contexts
			// on one page apart when debugging.
			return string.Format("SectionType: {0}, PageOffset {1}, SectionIdentity {2}", SectionType, PageOffset, SectionIdentity);
		}

		#region Public members

		/// <summary>
		/// Gets control positions list.
		/// </summary>
		public List<ControlPosition> ControlPositions
		{
			get
			{
				return _positions;
			}
		}

		/// <summary>
		/// Gets the identifier of the page that the section was rendered to.
		/// </summary>
		public Guid PageIdentifier
		{
			get
			{
				return _pageIdentifier;
			}
		}

		/// <summary>
		/// Gets the page offset of the current section.
		/// </summary>
		public PointF PageOffset
		{
			get
			{
				// These getters read from the parameters object on every call. The constructor
				// does not check it, so a null value makes them throw.
				return _parameters.PageOffset;
			}
		}

		/// <summary>
		/// Gets the page width of the current section.
		/// </summary>
		public float PageWidth
		{
			get
			{
				return _parameters.PageWidth;
			}
		}

		/// <summary>
		/// Gets the start drawing position of the section.
		/// </summary>
		public float DrawStartPosition
		{
			get
			{
				return _parameters.DrawStartPos;
			}
		}

		/// <summary>
		/// Gets the end drawing position of the section on the current page. It is equal 
		/// to section height if section is not split, and it is equal 
		/// to the height of the section part on the current page if a section is split.
		/// </summary>
		public float DrawEndPosition
		{
			get
			{
				return _parameters.DrawEndPos;
			}
		}

		/// <summary>
		/// Gets the height of the section.
		/// </summary>
		public float SectionHeight
		{
			get
			{
				return _parameters.SectionHeight;
			}
		}

		/// <summary>
		/// Gets the type of the section.
		/// </summary>
		public SectionType SectionType
		{
			get
			{
				return _sectionType;
			}
		}

		/// <summary>
		/// Gets the section identity.
		/// </summary>
		public int SectionIdentity
		{
			get
			{
				return _sectionIdentity;
			}
		}

		/// <summary>
		/// Gets a value indicating whether section is a repeated part of a split section.
		/// </summary>
		public bool IsRepeated
		{
			get
			{
				return _parameters.IsRepeated;
			}
		}
		#endregion

		#region IComparable Members

		/// <summary>
		/// Orders contexts only by the vertical page offset. Two contexts at the same Y compare as
		/// equal, whatever their page, type or identity. A null or non-SectionDrawContext argument
		/// throws.
		/// </summary>
		public int CompareTo(object obj)
		{
			var sdc = obj as SectionDrawContext;
			if (sdc == null)
			{
				throw new Exception("Object is not a SectionDrawContext");
			}
			SectionDrawContext other = (SectionDrawContext)obj;
			return PageOffset.Y.CompareTo(other.PageOffset.Y);
		}

		#endregion
	}

	/// <summary>
	/// Contains information about a control's actual drawing position.
	/// </summary>
	class ControlPosition
	{
		/// <summary>
		/// Pairs a control identity with the point where it was actually drawn. Both values are
		/// fixed at construction.
		/// </summary>
		private readonly int _controlIdentity;
		private readonly PointF _location;

		public ControlPosition(int controlIdentity, PointF location)
		{
			_controlIdentity = controlIdentity;
			_location = location;
		}

		public int ControlIdentity
		{
			get
			{
				return _controlIdentity;
			}
		}

		public PointF Location
		{
			get
			{
				return _location;
			}
		}
	}

	/// <summary>
	/// Holds immutable layout values for one section on one page. They are fixed at construction
	/// and never change afterwards.
	/// </summary>
	class SectionLayoutParameters
	{
		public readonly PointF PageOffset;
		public readonly float PageWidth;
		public readonly float DrawStartPos;
		public readonly float DrawEndPos;
		public readonly float SectionHeight;
		public readonly bool IsRepeated;

		public SectionLayoutParameters(PointF pageOffset, float pageWidth, float drawStartPos, float drawEndPos, float sectionHeight, bool isRepeated)
		{
			PageOffset = pageOffset;
			PageWidth = pageWidth;
			DrawStartPos = drawStartPos;
			DrawEndPos = drawEndPos;
			SectionHeight = sectionHeight;
			IsRepeated = isRepeated;
		}
	}
}
