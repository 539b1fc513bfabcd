using System;
using System.ComponentModel;
using System.Security;
using System.Security.Permissions;

namespace GrapeCity.ActiveReports
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class AssertionHelper
	{
		/// <summary>
		/// Runs the action with reflection member access asserted; the action gets true when the
		/// assert succeeded.
		/// </summary>
		public static void ExecuteWithMemberAccessAssert(Action<bool> action) =>
			ExecuteWithAssert(new ReflectionPermission(ReflectionPermissionFlag.MemberAccess), access =>
			{
				action(access);
			});

		/// <summary>
		///	It help to execute code with passed permission. If assert is failed or some exception is occurred
		///	the permission revert is called and call to provided action with false parameter.
		///	if there is no SecurityException, InvalidOperationException then is called with true parameter.
		/// </summary>
		[SecuritySafeCritical]
		public static void ExecuteWithAssert(CodeAccessPermission permission, Action<bool> action)
		{
			if (permission == null)
				throw new ArgumentNullException("permission");

			if (action == null)
				throw new ArgumentNullException("action");

			// needRevert is set only after Assert succeeds, so RevertAssert runs only for an
			// assert that took effect.
			bool needRevert = false;
			bool actionWasException = false;

			try
			{
				permission.Assert();
				needRevert = true;
				// Set from here on, so an InvalidOperationException thrown by the action itself is
				// rethrown rather than answered with action(false).
				actionWasException = true;

				action(true);
			}
			catch (SecurityException)
			{
				// A SecurityException from Assert, or from the action, makes the action run again
				// with false.
				action(false);
			}
			catch (InvalidOperationException)
			{
				//The Assert method has already been called at the calling stack frame for all permissions
				//in the permission set, or all permissions have been denied at the current stack frame (i.e. containing Deny() method).
				if (actionWasException)
					throw;

				action(false);
			}
			finally
			{
				if (needRevert)
					CodeAccessPermission.RevertAssert();
			}
		}
	}
}
