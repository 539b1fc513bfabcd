/*
 * Contract for components with a readable and writable name.
 */
namespace GrapeCity.ActiveReports.Chart
{
	public interface INamedComponent
	{
		string Name { get; set; }
	}
}
