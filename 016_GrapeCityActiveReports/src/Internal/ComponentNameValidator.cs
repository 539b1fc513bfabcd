/*
 * Repairs invalid component names in a report layout XML document, in place.
 * ValidateAndCorrectComponentNames walks the whole tree once through ProcessComponentsNodeList.
 * That pass splits name attributes into rejected attribute nodes and lowercased valid names. Each
 * rejected attribute is then rewritten to a corrected name that is unique, compared
 * case-insensitively, against every name collected so far. GetNodeNameAttribute decides which
 * attribute counts as the name.
 */
using System;
using System.Collections;
using GrapeCity.ActiveReports;
using System.Xml;
using System.Linq;
using System.Linq.Expressions;


namespace GrapeCity.ActiveReports.Internal
{
    class ComponentNameValidator
    {
		#region Scrambles
		/// <summary>
	   /// Collects the name attributes of a node list, separating invalid names from valid ones
	   /// </summary>
		private static void ProcessComponentsNodeList(XmlNodeList list,
			ArrayList nodeNames, ref ArrayList namedComponents, ref ArrayList namesList)
		{
			if (list == null || list.Count == 0)
				return;

			if (namedComponents == null || namesList == null)
				return;

            // check if it's one of our ARControls
            bool dontWantNameAttrs = !nodeNames.Contains(list[0].Name);

			// Only the first node's name decides whether the names in this whole sibling list are
			// checked. Children are recursed into in either case, so listed elements nested under
			// other elements are still reached.
			foreach (XmlNode node in list)
			{
				if (node == null)
					continue;

                if (!dontWantNameAttrs)
                {
				    XmlNode nameAttr = GetNodeNameAttribute(node);

				    // Names that ARControl.IsNameValid rejects are kept as attribute nodes for
				    // later rewriting. Accepted names are stored lowercased so that collision
				    // checks ignore case.
				    if (nameAttr != null && nameAttr.Value != null)
				    {
					    if (!GrapeCity.ActiveReports.SectionReportModel.ARControl.IsNameValid(nameAttr.Value))
						    namedComponents.Add(nameAttr);
					    else
						    namesList.Add(nameAttr.Value.ToLower());
				    }
                }
				ProcessComponentsNodeList(node.ChildNodes, nodeNames, ref namedComponents, ref namesList);
			}
		}
        

            
		private static XmlNode GetNodeNameAttribute(XmlNode node)
		{
			if (node.Attributes == null)
				return null;

			// The lookup order is Name, then name, then Key, and the first attribute present wins.
			XmlNode attribute = node.Attributes.GetNamedItem("Name");

			if (attribute == null)
			{
				attribute = node.Attributes.GetNamedItem("name");
				if (attribute == null)
					attribute = node.Attributes.GetNamedItem("Key");
			}

			return attribute;
		}

		/// <summary>
		/// Validates and corrects component names if needed
		/// </summary>
		public static void ValidateAndCorrectComponentNames(XmlDocument layoutDoc)
		{
			// These are the element names whose sibling lists have their name attributes checked.
			ArrayList nodeNames = new ArrayList();

			nodeNames.Add("Section");
			nodeNames.Add("Control");
			nodeNames.Add("Parameter");

			nodeNames.Add("Field");
			nodeNames.Add("Object");	// v3.5

			XmlElement layoutRoot = layoutDoc.DocumentElement;

			ArrayList names = new ArrayList();
			ArrayList namedComponents = new ArrayList();

			// All valid names are gathered before any rewrite, so a corrected name cannot take a
			// valid name that appears later in the document.
			ProcessComponentsNodeList(layoutRoot.ChildNodes, nodeNames, ref namedComponents, ref names);

			if (namedComponents == null)
				return;

			if (namedComponents.Count > 0)
			{
				foreach (object o in namedComponents)
				{
					XmlNode nameNode = o as XmlNode;

					if (nameNode != null)
					{
						string correctedName = GrapeCity.ActiveReports.SectionReportModel.ARControl.ParseAndCorrectName(nameNode.Value);

						// If the corrected name collides, ignoring case, with a valid name or an
						// earlier correction, IncrementallyNameItem derives another name from the
						// names list.
						if (names.Contains(correctedName.ToLower()))
							correctedName = GrapeCity.ActiveReports.SectionReportModel.ARControl.IncrementallyNameItem(correctedName, names);

						// Recording each result stops two invalid names that correct to the same
						// text from ending up equal.
						names.Add(correctedName.ToLower());

						// Setting Value on the attribute node changes layoutDoc itself; the method
						// returns nothing.
						nameNode.Value = correctedName;
					}
				}
			}

		}

        #endregion
    }
}
