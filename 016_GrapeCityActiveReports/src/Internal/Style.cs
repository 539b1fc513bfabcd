/*
 * Holds one CSS-like style rule and lets callers read and write its text and font properties
 * either one at a time or as a whole CSS declaration string. Each locally set property lives in a
 * table slot indexed by its property enum. Any property left unset falls back to the parent rule,
 * and then to a built-in default. The typed setters and the CSSText setter both fill that table
 * through AddModifier. The CSSText getter turns the table back into a declaration string and
 * caches it until the next change, and the Font getter rebuilds its font object only after a
 * font-related change has marked it dirty.
 */
namespace GrapeCity.ActiveReports.Internal
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Globalization;
	using GrapeCity.ActiveReports.Rendering.Tools;
	using GcCore = GrapeCity.ActiveReports.Document.Drawing;


	/// <summary>
	/// Style rule whose getters resolve in three steps: the local table slot first, then the same
	/// property on m_parentStyle, then a fixed default. Setters only write local slots, so a
	/// parent's values show through until a property is set here.
	/// </summary>
	internal class CssStyleRule : DDCssLib.IStyleSheetRule
	{
		/// <summary>
		/// Charset byte used when DdCharset does not parse as a byte, and again for the fallback
		/// font.
		/// </summary>
		const byte DefaultGdiCharSet = 1;

		/// <summary>
		/// Set by every font-affecting setter and by any change of parent. The Font getter and
		/// setter rebuild m_font while it is true, and rebuildFontObject clears it.
		/// </summary>
		bool m_isFontDirty = true;
		/// <summary>
		/// One slot per property, reached by casting the eCSSProperty value to int. A null slot
		/// means the property is not set locally. Every property enum value used here must be below
		/// 171, or the list indexer throws.
		/// </summary>
		readonly List<ModifierValue> m_modifiersTable;
		/// <summary>
		/// Rule that supplies inherited values. It may be null, in which case the getters return
		/// their defaults.
		/// </summary>
		DDCssLib.IStyleSheetRule m_parentStyle;
		/// <summary>
		/// Style sheet used to look up parent rules by class name. It must be set before ClassName
		/// is assigned.
		/// </summary>
		DDCssLib.StyleSheet m_parentStyleSheet;
		/// <summary>
		/// Created lazily by the CSSText getter or setter and reused after that. ForeColor and
		/// BackColor also remove entries from it when they clear a slot.
		/// </summary>
		DDCssLib.CSSDeclaration m_declaration;
		GrapeCity.ActiveReports.Document.Drawing.Font m_font;
        /// <summary>
        /// Last string produced by the CSSText getter. Null means it must be rebuilt, and every
        /// slot or parent change resets it to null.
        /// </summary>
        string _cachedCssValue;

        /// <summary>
        /// Unit of the last font handed to the Font setter.
        /// </summary>
        GcCore.GraphicsUnit _fontUnit = GcCore.GraphicsUnit.Point;

		public CssStyleRule()
		{
			// Fills the list with 171 nulls so that indexed assignment by property works from the
			// start without Add calls.
			m_modifiersTable = new List<ModifierValue>(new ModifierValue[171]);
			ResetCachedData();
		}

        /// <summary>
        /// Drops the cached CSSText so the next read rebuilds it from the table.
        /// </summary>
        void ResetCachedData()
        {
            _cachedCssValue = null;
        }

		/// <summary>
		/// The class name lookup runs before m_parentStyleSheet is replaced. Because ClassName
		/// reads the current parent's name, the rule keeps the same class name but takes it from
		/// the new sheet, or uses "Normal" when there is no parent yet.
		/// </summary>
		public void SetStyleSheet(DDCssLib.StyleSheet parentStyleSheet)
		{
			while (true)
			{
				m_parentStyle = parentStyleSheet.GetRuleByClassName(ClassName);
				m_parentStyleSheet = parentStyleSheet;
				m_isFontDirty = true;
				break;
			}
            ResetCachedData();
        }

		/// <summary>
		/// Stores a color slot. The Color value serves the typed getters and the string is what
		/// CSSText writes out.
		/// </summary>
		void AddModifier( DDCssLib.eCSSProperty eProp , Color oColor , string sColor )
		{
			ModifierValue oVal = new ModifierValue();
			while ( true )
			{
				oVal.m_color = oColor;
				while ( true )
				{
					oVal.m_string = sColor;
					while ( true )
					{
						m_modifiersTable[ ( int ) eProp ] = oVal;
						break;
					}
					break;
				}
				break;
			}
            ResetCachedData();
        }

		/// <summary>
		/// Stores an enum-valued or integer property, such as alignment or weight, as a plain int.
		/// </summary>
		void AddModifier( DDCssLib.eCSSProperty eProp , int iVal )
		{
			ModifierValue oVal = new ModifierValue();
			while ( true )
			{
				oVal.IntValue = iVal;
				while ( true )
				{
					m_modifiersTable[ ( int ) eProp ] = oVal;
					break;
				}
				break;
			}
            ResetCachedData();
		}

		/// <summary>
		/// Stores a float with its CSS unit. Font_size is the only property written this way.
		/// </summary>
		void AddModifier( DDCssLib.eCSSProperty eProp , float fVal , DDCssLib.eCSSUnit cssUnit )
		{
			ModifierValue oVal = new ModifierValue();
			while ( true )
			{
				oVal.m_float = fVal;
				while ( true )
				{
					oVal.m_unit = cssUnit;
					while ( true )
					{
						m_modifiersTable[ ( int ) eProp ] = oVal;
						break;
					}
					break;
				}
				break;
			}
            ResetCachedData();
        }

		/// <summary>
		/// An empty or null string clears the slot instead of storing it, so the getter falls back
		/// to the parent rule or the default.
		/// </summary>
		void AddModifier( DDCssLib.eCSSProperty eProp , string sVal )
		{
			ModifierValue oVal = null;
			while ( true )
			{
				if ( !string.IsNullOrEmpty( sVal ) )
					oVal = new ModifierValue( sVal );
				m_modifiersTable[ ( int ) eProp ] = oVal;
				break;
			}
            ResetCachedData();
        }

		/// <summary>
		/// Font built from the resolved family, size, unit, style, decoration, weight and charset,
		/// inherited values included.
		/// </summary>
		public GrapeCity.ActiveReports.Document.Drawing.Font Font
		{
			get
			{
				while ( true )
				{
					// Lazy rebuild. A dirty flag or a missing font triggers rebuildFontObject.
					if ( m_isFontDirty || null == m_font )
						rebuildFontObject();
					return m_font;
				}
			}
			set
			{
				// Fonts in Display, Document or World units are rejected with
				// NotSupportedException before any state changes.
				while ( value.Unit == GcCore.GraphicsUnit.Display || value.Unit == GcCore.GraphicsUnit.Document || value.Unit == GcCore.GraphicsUnit.World )
					throw new NotSupportedException( string.Format( Resources.CSSException_InvalidFontUnits , value.Unit ) );
				while ( true )
				{
					// Makes sure m_font reflects the current properties before it is compared with
					// the incoming font.
					if ( null == m_font || m_isFontDirty )
						rebuildFontObject();
					while ( true )
					{
						_fontUnit = value.Unit;
						break;
					}
					break;
				}
				while ( true )
				{
					// Hands the current font and the new font to SetFontDelta, which receives this
					// rule to write through.
					CssValueConverter.SetFontDelta( this , m_font , value );
					break;
				}
			}
		}

		public DDCssLib.ddShrinkToFitTypes ShrinkToFit
		{
			get
			{
				while ( true )
				{
					var cdShrinkToFit = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Text_shrink_to_fit ];
					if ( cdShrinkToFit != null )
						return ( DDCssLib.ddShrinkToFitTypes ) cdShrinkToFit.IntValue;
					// Inherited lookups recurse through the chain of parents until one has the
					// slot set.
					if ( null != m_parentStyle )
						return m_parentStyle.ShrinkToFit;
					return DDCssLib.ddShrinkToFitTypes.None;
				}
			}
			set
			{
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Text_shrink_to_fit , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.ddWhiteSpaceTypes WhiteSpace
		{
			get
			{
				while ( true )
				{
					var cdWhiteSpace = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.White_space ];
					if ( cdWhiteSpace != null )
						return ( DDCssLib.ddWhiteSpaceTypes ) cdWhiteSpace.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.WhiteSpace;
					return DDCssLib.ddWhiteSpaceTypes.Inherit;
				}
			}
			set
			{
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.White_space , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.ddWrapModeTypes WrapMode
		{
			get
			{
				while ( true )
				{
					var css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Text_wrap_mode ];
					if ( css != null )
						return ( DDCssLib.ddWrapModeTypes ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.WrapMode;
					return DDCssLib.ddWrapModeTypes.Inherit;
				}
			}
			set
			{
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Text_wrap_mode , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.ddKinsokuTypes Kinsoku
		{
			get
			{
				while ( true )
				{
					var css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Text_enable_kinsoku ];
					if ( css != null )
						return ( DDCssLib.ddKinsokuTypes ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.Kinsoku;
					return DDCssLib.ddKinsokuTypes.Auto;
				}
			}
			set
			{
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Text_enable_kinsoku , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.ddVerticalAlignTypes VerticalAlign
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Vertical_align ];
				while ( true )
				{
					if ( null != css )
						return ( DDCssLib.ddVerticalAlignTypes ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.VerticalAlign;
					return DDCssLib.ddVerticalAlignTypes.Inherit;
				}
			}
			set
			{
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Vertical_align , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.ddTextDecorationTypes TextDecoration
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Text_decoration ];
				while ( true )
				{
					if ( null != css )
						return ( DDCssLib.ddTextDecorationTypes ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.TextDecoration;
					return DDCssLib.ddTextDecorationTypes.Inherit;
				}
			}
			set
			{
				// Decoration feeds the underline and strikeout bits of the built font, so the font
				// is marked for rebuild.
				m_isFontDirty = true;
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Text_decoration , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.ddTextAlignTypes TextAlign
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Text_align ];
				while ( true )
				{
					if ( null != css )
						return ( DDCssLib.ddTextAlignTypes ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.TextAlign;
					return DDCssLib.ddTextAlignTypes.Inherit;
				}
			}
			set
			{
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Text_align , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.ddTextJustifyTypes TextJustify
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Text_justify ];
				while ( true )
				{
					if ( null != css )
						return ( DDCssLib.ddTextJustifyTypes ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.TextJustify;
					return DDCssLib.ddTextJustifyTypes.Auto;
				}
			}
			set
			{
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Text_justify , ( int ) value );
					break;
				}
			}
		}

		public Color ForeColor
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Color ];
				while ( true )
				{
					if ( null != css )
						return css.m_color;
					if ( null != m_parentStyle )
						return m_parentStyle.ForeColor;
					return Color.Black;
				}
			}
			set
			{
				while ( true )
				{
					// Color.Empty clears the property both in the table and in any existing
					// declaration, so the color becomes inherited again, or black when there is no
					// parent.
					if ( Color.Empty == value )
					{
						m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Color ] = null;
						if ( null != m_declaration )
							m_declaration.Remove( ( int ) DDCssLib.eCSSProperty.Color );
						ResetCachedData();
					}
					else
					{
						while ( true )
						{
							string hString = "";
							// The system hot-track color is stored with the literal string
							// "Hottrack" instead of its HTML form. Any other color stores the
							// string from ToHtml.
							if ( value == SystemColors.HotTrack )
								hString = "Hottrack";
							if ( hString != "Hottrack" )
							{
								while ( true )
								{
									hString = value.ToHtml();
									break;
								}
							}
							AddModifier( DDCssLib.eCSSProperty.Color , value , hString );
							break;
						}
					}
					break;
				}
			}
		}

		public DDCssLib.ddFontWeightTypes FontWeight
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Font_weight ];
				while ( true )
				{
					if ( null != css )
						return ( DDCssLib.ddFontWeightTypes ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.FontWeight;
					return DDCssLib.ddFontWeightTypes.Inherit;
				}
			}
			set
			{
				m_isFontDirty = true;
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Font_weight , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.ddFontStyleTypes FontStyle
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Font_style ];
				while ( true )
				{
					if ( null != css )
						return ( DDCssLib.ddFontStyleTypes ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.FontStyle;
					return DDCssLib.ddFontStyleTypes.Inherit;
				}
			}
			set
			{
				m_isFontDirty = true;
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Font_style , ( int ) value );
					break;
				}
			}
		}

		public float FontSize
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Font_size ];
				while ( true )
				{
					if ( null != css )
						return css.m_float;
					if ( null != m_parentStyle )
						return m_parentStyle.FontSize;
					// The default size comes from a resource string parsed with the invariant
					// culture, so it does not depend on the current locale's decimal separator.
					return float.Parse( AR.CSS.CSSResources.Default_FontSize , CultureInfo.InvariantCulture );
				}
			}
			set
			{
				m_isFontDirty = true;
				while ( true )
				{
					// The size is tagged with the unit FontUnit resolves to at this moment, which
					// may be inherited from the parent.
					AddModifier( DDCssLib.eCSSProperty.Font_size , value , CssValueConverter.GetCssUnit( FontUnit ) );
					break;
				}
			}
		}

		public GcCore.GraphicsUnit FontUnit
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Font_size ];
				while ( true )
				{
					if ( null != css )
						return CssValueConverter.GetGraphicsUnit( css.m_unit );
					if ( null != m_parentStyle )
						return m_parentStyle.FontUnit;
					return GcCore.GraphicsUnit.Point;
				}
			}
			set
			{
				m_isFontDirty = true;
				while ( true )
				{
					// Re-stores the current number with the new unit and does not convert it. A
					// size of 10 in points becomes 10 in the new unit. An inherited size becomes a
					// local slot as a result.
					AddModifier( DDCssLib.eCSSProperty.Font_size , FontSize , CssValueConverter.GetCssUnit( value ) );
					break;
				}
			}
		}

		public string FontFamily
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Font_family ];
				while ( true )
				{
					if ( null != css )
						return css.m_string;
					if ( null != m_parentStyle )
						return m_parentStyle.FontFamily;
					return string.Empty;
				}
			}
			set
			{
				m_isFontDirty = true;
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Font_family , value );
					break;
				}
			}
		}

		/// <summary>
		/// Charset text that rebuildFontObject parses as a byte. Unlike the other string getters,
		/// it tests for a missing parent first, but the result is the same.
		/// </summary>
		public string DdCharset
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Ddo_char_set ];
				while ( true )
				{
					if ( null != css )
						return css.m_string;
					if ( null == m_parentStyle )
						return string.Empty;
					return m_parentStyle.DdCharset;
				}
			}
			set
			{
				m_isFontDirty = true;
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Ddo_char_set , value );
					break;
				}
			}
		}

		public DDCssLib.ddVerticalFontStyles DdVerticalFont
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Ddo_font_vertical ];
				while ( true )
				{
					if ( null != css )
						return ( DDCssLib.ddVerticalFontStyles ) css.IntValue;
					if ( null != m_parentStyle )
						return m_parentStyle.DdVerticalFont;
					return DDCssLib.ddVerticalFontStyles.Inherit;
				}
			}
			set
			{
				m_isFontDirty = true;
				while ( true )
				{
					AddModifier( DDCssLib.eCSSProperty.Ddo_font_vertical , ( int ) value );
					break;
				}
			}
		}

		public DDCssLib.CSSDeclaration Declaration => m_declaration;

        /// <summary>
        /// The getter returns the parent's class name, or "Normal" when there is no parent, so this
        /// rule's own name is its parent's.
        /// </summary>
        public string ClassName
		{
			get
			{
				while ( true )
				{
					if ( null != m_parentStyle )
						return m_parentStyle.ClassName;
					return "Normal";
				}
			}
			set
			{
				while ( true )
				{
					// An empty name, or a name not found in the sheet, selects the "Normal" rule
					// as the parent. m_parentStyleSheet must not be null here.
					if ( string.Empty == value )
					{
						while ( true )
						{
							m_parentStyle = m_parentStyleSheet.GetRuleByClassName( "Normal" );
							break;
						}
					}
					else
					{
						while ( true )
						{
							m_parentStyle = m_parentStyleSheet.GetRuleByClassName( value );
							while ( true )
							{
								if ( null == m_parentStyle )
									m_parentStyle = m_parentStyleSheet.GetRuleByClassName( "Normal" );
								break;
							}
							break;
						}
					}
					ResetCachedData();
					break;
				}
				while ( true )
				{
					m_isFontDirty = true;
					break;
				}
			}
		}

		/// <summary>
		/// Transparent is the default when neither this rule nor any parent sets a background.
		/// </summary>
		public Color BackColor
		{
			get
			{
				ModifierValue css = m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Background_color ];
				while ( true )
				{
					if ( null != css )
						return css.m_color;
					if ( null != m_parentStyle )
						return m_parentStyle.BackColor;
					return Color.Transparent;
				}
			}
			set
			{
				while ( true )
				{
					// Both Empty and Transparent clear the slot rather than storing a value, so
					// setting Transparent can still inherit a parent's non-transparent background.
					if ( Color.Empty == value || Color.Transparent == value )
					{
						while ( true )
						{
							if ( null != m_declaration )
								m_declaration.Remove( ( int ) DDCssLib.eCSSProperty.Background_color );
							m_modifiersTable[ ( int ) DDCssLib.eCSSProperty.Background_color ] = null;
							ResetCachedData();
							break;
						}
					}
					else
					{
						string hString = "";
						if ( value == SystemColors.HotTrack )
							hString = "Hottrack";
						if ( hString != "Hottrack" )
							hString = value.ToHtml();
						AddModifier( DDCssLib.eCSSProperty.Background_color , value , hString );
					}
					break;
				}
			}
		}

		/// <summary>
		/// Setting the parent directly skips the class-name lookup but still marks the font dirty
		/// and drops the cached text.
		/// </summary>
		public DDCssLib.IStyleSheetRule ParentStyleSheetRule
		{
			get
			{
				return m_parentStyle;
			}
			set
			{
				while ( true )
				{
					m_parentStyle = value;
					m_isFontDirty = true;
					ResetCachedData();
					break;
				}
			}
		}

		public string CSSText
		{
			get
            {
                // The cached string is reused until any AddModifier call, a cleared color, or a
                // parent change resets it.
                if ( _cachedCssValue != null )
                    return _cachedCssValue;

                while ( true )
				{
					if ( null != m_declaration )
					{
						while ( true )
						{
							// The same declaration object is cleared and refilled on each rebuild
							// instead of being recreated.
							m_declaration.Reset();
							break;
						}
					}
					else
					{
						while ( true )
						{
							m_declaration = new DDCssLib.CSSDeclaration();
							m_declaration.Reset();
							break;
						}
					}
					break;
				}
				// Walks the table in property index order, so the output lists properties in enum
				// order and not in the order they were set.
				for ( int i = 0 ; i < m_modifiersTable.Count ; i++ )
				{
					DDCssLib.eCSSProperty prop = ( DDCssLib.eCSSProperty ) i;
					var cssr = m_modifiersTable[ i ];
					if ( null != cssr )
                    {
                        // Only the properties named below are written out. A set slot for any
                        // other property is skipped silently.
                        switch ( prop )
                        {
                            case DDCssLib.eCSSProperty.Background_color:
                                m_declaration.AppendValue( prop, new DDCssLib.CSSValue( DDCssLib.eCSSUnit.Color_Hex, cssr.m_color, cssr.m_string ) );
                            break;
                            case DDCssLib.eCSSProperty.Font_family:
                                m_declaration.AppendValue( prop, new DDCssLib.CSSValue( cssr.m_string, DDCssLib.eCSSUnit.String ) );
                            break;
                            case DDCssLib.eCSSProperty.Font_size:
                                m_declaration.AppendValue( prop, new DDCssLib.CSSValue( cssr.m_float, cssr.m_unit ) );
                            break;
                            case DDCssLib.eCSSProperty.Font_style:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromFontStyle( ( DDCssLib.ddFontStyleTypes ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.Font_weight:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromFontWeight( ( DDCssLib.ddFontWeightTypes ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.Ddo_font_vertical:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromFontVertical( ( DDCssLib.ddVerticalFontStyles ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.Color:
                                m_declaration.AppendValue( prop, new DDCssLib.CSSValue( DDCssLib.eCSSUnit.Color_Hex, cssr.m_color, cssr.m_string ) );
                            break;
                            case DDCssLib.eCSSProperty.Text_align:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromTextAlign( ( DDCssLib.ddTextAlignTypes ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.Text_justify:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromTextJustify( ( DDCssLib.ddTextJustifyTypes ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.Text_decoration:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromTextDecoration( ( DDCssLib.ddTextDecorationTypes ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.Vertical_align:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromVerticalAlign( ( DDCssLib.ddVerticalAlignTypes ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.White_space:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromWhiteSpace( ( DDCssLib.ddWhiteSpaceTypes ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.Ddo_char_set:
                                m_declaration.AppendValue( prop, new DDCssLib.CSSValue( cssr.m_string, DDCssLib.eCSSUnit.String ) );
                            break;
                            case DDCssLib.eCSSProperty.Text_shrink_to_fit:
                                // Shrink-to-fit and kinsoku are written as raw enumerated
                                // integers, and the setter reads them back as integers too.
                                m_declaration.AppendValue( prop, new DDCssLib.CSSValue( cssr.IntValue, DDCssLib.eCSSUnit.Enumerated ) );
                            break;
                            case DDCssLib.eCSSProperty.Text_wrap_mode:
                                m_declaration.AppendValue( prop, CssValueConverter.CSSValueFromWrapMode( ( DDCssLib.ddWrapModeTypes ) cssr.IntValue ) );
                            break;
                            case DDCssLib.eCSSProperty.Text_enable_kinsoku:
                                m_declaration.AppendValue( prop, new DDCssLib.CSSValue( cssr.IntValue, DDCssLib.eCSSUnit.Enumerated ) );
                            break;
                        }
                    }
				}
                _cachedCssValue = m_declaration.ToString();
                return _cachedCssValue;
            }
			// Replaces the whole local state. Every slot is cleared, so any property missing from
			// the new text becomes inherited, and the text is then parsed into m_declaration.
			set
			{
				m_isFontDirty = true;
				if ( null == m_declaration )
					m_declaration = new DDCssLib.CSSDeclaration();
				ResetCachedData();
				m_declaration.Reset();
				for ( int count = 0 ; count < m_modifiersTable.Count ; ++count )
					m_modifiersTable[ count ] = null;
				// The parser fills m_declaration, and m_alOrder lists the parsed properties in the
				// order they appeared.
				var cssp = new CssParser();
				cssp.ParseDeclarationBlock( value , m_declaration );
				ArrayList valueSet = m_declaration.m_alOrder;
				for ( int i = 0 ; i < valueSet.Count ; i++ )
				{
					DDCssLib.eCSSProperty prop = ( DDCssLib.eCSSProperty ) valueSet[ i ];
					DDCssLib.CSSValue value2;
					Color color;
					DDCssLib.CSSValue fontColor;
					switch ( prop )
					{
						case DDCssLib.eCSSProperty.Background_color:
							value2 = m_declaration.GetValue( prop );
							color = CssValueConverter.BackColorFromCSSValue( value2 );
							// A background that converts to Transparent is stored with the string
							// "Transparent". Any other keeps the declaration's own string form.
							AddModifier( prop , color , ( color == Color.Transparent ) ? "Transparent" : value2.GetStringValue() );
							break;
						case DDCssLib.eCSSProperty.Font_family:
							AddModifier( prop , CssValueConverter.FontFamilyFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Font_size:
							// The parent rule is passed to both size and unit conversion, so the
							// stored values can depend on what the parent resolves to.
							AddModifier( prop , CssValueConverter.FontSizeFromCSSValue( m_declaration.GetValue( prop ) , m_parentStyle ) , CssValueConverter.FontUnitFromCSSValue( m_declaration.GetValue( prop ) , m_parentStyle ) );
							break;
						case DDCssLib.eCSSProperty.Font_style:
							AddModifier( prop , ( int ) CssValueConverter.FontStyleFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Font_weight:
							AddModifier( prop , ( int ) CssValueConverter.FontWeightFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Ddo_font_vertical:
							AddModifier( prop , ( int ) CssValueConverter.FontVerticalFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Color:
							fontColor = m_declaration.GetValue( prop );
							AddModifier( prop , CssValueConverter.ForeColorFromCSSValue( fontColor ) , fontColor.GetStringValue() );
							break;
						case DDCssLib.eCSSProperty.Text_align:
							AddModifier( prop , ( int ) CssValueConverter.TextAlignFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Text_justify:
							AddModifier( prop , ( int ) CssValueConverter.TextJustifyFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Text_decoration:
							AddModifier( prop , ( int ) CssValueConverter.TextDecorationFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Vertical_align:
							AddModifier( prop , ( int ) CssValueConverter.VerticalAlignFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.White_space:
							AddModifier( prop , ( int ) CssValueConverter.WhiteSpaceFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Ddo_char_set:
							AddModifier( prop , m_declaration.GetValue( prop ).GetStringValue() );
							break;
						case DDCssLib.eCSSProperty.Text_shrink_to_fit:
							AddModifier( prop , m_declaration.GetValue( prop ).GetIntValue() );
							break;
						case DDCssLib.eCSSProperty.Text_wrap_mode:
							AddModifier( prop , ( int ) CssValueConverter.WrapModeFromCSSValue( m_declaration.GetValue( prop ) ) );
							break;
						case DDCssLib.eCSSProperty.Text_enable_kinsoku:
							AddModifier( prop , m_declaration.GetValue( prop ).GetIntValue() );
							break;
					}
				}
			}
		}

		/// <summary>
		/// Replacing the sheet does not refresh m_parentStyle. Only SetStyleSheet or ClassName look
		/// the parent up again.
		/// </summary>
		public DDCssLib.StyleSheet ParentStyleSheet
		{
			get
            {
                return m_parentStyleSheet;
            }
			set
			{
				while ( true )
				{
					m_parentStyleSheet = value;
					ResetCachedData();
					break;
				}
			}
		}

		/// <summary>
		/// Resolves every font input through the normal getters, parents included, and builds the
		/// font. If construction fails, it tries a fallback chain instead of throwing.
		/// </summary>
		private void rebuildFontObject()
		{
			string family = this.FontFamily;

			// If size resolution throws, the resource default size is used instead.
			float size;
			try
			{
				size = this.FontSize;
			}
			catch ( Exception )
			{
				size = float.Parse( AR.CSS.CSSResources.Default_FontSize , CultureInfo.InvariantCulture );
			}

			// style is a bit flag
			GcCore.FontStyle fontStyle = GcCore.FontStyle.Regular;
			DDCssLib.ddFontStyleTypes fStyle = this.FontStyle;
			DDCssLib.ddTextDecorationTypes tDeco = this.TextDecoration;
			if ( DDCssLib.ddFontStyleTypes.Italic == fStyle )
				fontStyle |= GcCore.FontStyle.Italic;

			// Decoration is tested as bit flags, so a value with both the line-through and
			// underline bits set adds both strikeout and underline.
			if ( ( ( int ) DDCssLib.ddTextDecorationTypes.LineThrough & ( int ) tDeco ) != 0 )
				fontStyle |= GcCore.FontStyle.Strikeout;
			if ( ( ( int ) DDCssLib.ddTextDecorationTypes.Underline & ( int ) tDeco ) != 0 )
				fontStyle |= GcCore.FontStyle.Underline;

			DDCssLib.ddFontWeightTypes fWeight = this.FontWeight;
			// Bold and Bolder map to bold, Lighter and Normal to regular. Other values are treated
			// as numeric weights.
			switch ( fWeight )
			{
				case DDCssLib.ddFontWeightTypes.Bold:
					fontStyle |= GcCore.FontStyle.Bold;
					break;
				case DDCssLib.ddFontWeightTypes.Bolder:
					fontStyle |= GcCore.FontStyle.Bold;
					break;
				case DDCssLib.ddFontWeightTypes.Lighter:
					break;
				case DDCssLib.ddFontWeightTypes.Normal:
					break;
				//numeric
				default:
					// Numeric weights of 700 and above become bold, so 600 stays regular and 700
					// or 900 is bold.
					if ( ( int ) fWeight >= 700 )
						fontStyle |= GcCore.FontStyle.Bold;
					break;
			}

			// A charset that is empty or outside 0 to 255 falls back to DefaultGdiCharSet.
			if ( !byte.TryParse( DdCharset , out var gdiCharSet ) )
				gdiCharSet = DefaultGdiCharSet;
			// The flag is cleared before construction, so a failed attempt still leaves the rule
			// clean with a fallback font.
			m_isFontDirty = false;

			// Only the first entry of a comma-separated family list is used. For example, "'Foo
			// Sans', serif" becomes "Foo Sans" after the trim below removes the quotes and spaces.
			string[] families = family.Split( new char[] { ',' } );
			if ( families.Length > 0 )
				family = families[ 0 ];
			family = family.Trim( new char[] { '\'', '\"', ' ' } );
			if ( string.IsNullOrEmpty( family ) )
				family = "Microsoft Sans Serif";

			// create the actual font object
			try
			{
				// The first attempt uses the resolved family, size, style, unit and charset.
				m_font = new GrapeCity.ActiveReports.Document.Drawing.Font( family , size , fontStyle , FontUnit , gdiCharSet , false );
			}
			catch ( Exception )
			{
				//try to retrieve any fonts
				try
				{
					// The second attempt keeps size, style and unit but switches to the resource
					// default family and the default charset.
					m_font = new GrapeCity.ActiveReports.Document.Drawing.Font( AR.CSS.CSSResources.Default_FontFamily , size , fontStyle , FontUnit , DefaultGdiCharSet , false );
				}
				catch ( Exception )
				{
					//unable to find even default font, choose systemfont
					m_font = new GrapeCity.ActiveReports.Document.Drawing.Font( "Microsoft Sans Serif" , 8.25f );
				}
			}
		}
	}

	/// <summary>
	/// A single table slot. Depending on the property, it uses the color and string, IntValue, the
	/// float and unit, or only the string. The other fields are left at their defaults.
	/// </summary>
	internal sealed class ModifierValue
	{
		public Color m_color = new Color();
		public int IntValue;
		public float m_float;
		public string m_string;
		public DDCssLib.eCSSUnit m_unit;

		public ModifierValue()
		{
		}

		/// <summary>
		/// Used for string properties such as font family and charset. AddModifier only calls it
		/// with a non-empty value.
		/// </summary>
		public ModifierValue( string value )
		{
			m_string = value;
		}
	}
}
