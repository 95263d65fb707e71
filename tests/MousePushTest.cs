/*
 * frame sets the shared static Input mouse flags and then asks isPush, so test parallelization is
 * turned off.
 */
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

namespace Shindan.Tests
{
	using Xunit;

	public class MousePushTest
	{
		private static bool frame (MousePush push, bool down, bool up)
		{
			Input.mouseDown = down;
			Input.mouseUp = up;
			return push.isPush ();
		}

		[Fact]
		public void aPressThenALaterReleaseIsOnePush ()
		{
			MousePush push = new MousePush ();
			Assert.False (frame (push, false, false));
			Assert.False (frame (push, false, true));
			Assert.False (frame (push, true, false));
			Assert.False (frame (push, false, false));
			// The earlier release came before any press; only this one, after the press, counts,
			// and only once.
			Assert.True (frame (push, false, true));
			Assert.False (frame (push, false, true));
		}
	}
}
