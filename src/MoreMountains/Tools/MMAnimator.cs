using System.Linq;
using UnityEngine;

namespace MoreMountains.Tools
{
	/// <summary>
	/// Helpers that set an animator's parameters
	/// </summary>
	public static class MMAnimator
	{
		public static void UpdateAnimatorBool(Animator animator, string parameterName, bool value)
		{
			animator.SetBool(parameterName, value);
		}

		/// <summary>
		/// Sets the bool only when the animator has a parameter of that name
		/// </summary>
		public static void UpdateAnimatorBoolIfExists(Animator animator, string parameterName, bool value)
		{
			if (HasParameter(animator, parameterName))
			{
				animator.SetBool(parameterName, value);
			}
		}

		/// <summary>
		/// Sets the trigger only when the animator has a parameter of that name
		/// </summary>
		public static void UpdateAnimatorTriggerIfExists(Animator animator, string parameterName)
		{
			if (HasParameter(animator, parameterName))
			{
				animator.SetTrigger(parameterName);
			}
		}

		static bool HasParameter(Animator animator, string parameterName)
		{
			return animator.parameters.Any(parameter => parameter.name == parameterName);
		}
	}
}
