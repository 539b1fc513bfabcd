using System;

namespace GrapeCity.Viewer.Common.Model
{
	/// <summary>
	/// Takes the document that a report produced, and the errors met on the way: the viewer's model.
	/// </summary>
	public interface IDocumentConsumer
	{
		void SetDocument(DocumentModel document);

		void HandleError(Exception exception);
	}
}
