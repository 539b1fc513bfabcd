/*
 * Contract that validates a property value and can supply some value that passes validation.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public interface ICustomPropertyValueValidator
	{
		void Validate(object value);

		object GetAnyValidValue();
	}
}
