/*
 * Lists the possible results of checking a product license or trial.
 */
namespace GrapeCity.Common
{
	internal enum ActivationState
	{
		NoLicense,
		InvalidLicense,
		ProductActivated,
		ProductExpired,
		TrialActivated,
		TrialExpired
	}
}
