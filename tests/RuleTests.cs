/*
 * Checks the input controller's per-frame axis and button state after a scene load, and the
 * coin-flip and rounding helpers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : Play {

	[Fact]
	public void InputControllerZeroesTheDeadZoneAndHoldsAPressForItsWindow() {
		Load("level_0");
		// Horizontal at 0.2 must read as zero, while Vertical2 at -0.5 passes through unchanged.
		Pad(null, "Horizontal", 0.2f);
		Input.SetAxis("Vertical2", -0.5f);
		Run(1);
		Assert.Equal(0, InputController.hAxis);
		Assert.Equal(-0.5f, InputController.vAxis2);
		Assert.False(InputController.xboxADown);

		Pad("xboxA");
		Run(1);
		Assert.True(InputController.xboxA && InputController.xboxADown);
		Pad();
		// After release, xboxADown stays true for five frames and clears within two more.
		Run(5);
		Assert.True(InputController.xboxADown && !InputController.xboxA);
		Run(2);
		Assert.False(InputController.xboxADown);
	}

	[Fact]
	public void GlobalFlipsBothSidesAndRoundsToDecimals() {
		// Two hundred flips should yield only -1 and 1, each at least once.
		int[] flips = Enumerable.Range(0, 200).Select(_ => Global.FlipCoin()).ToArray();
		Assert.Equal(new[] { -1, 1 }, flips.Distinct().OrderBy(x => x));
		Assert.Equal(1.235f, Global.RoundToDecimal(1.23456f, 3), 5);
		Assert.Equal(-0.04f, Global.RoundToDecimal(-0.0449f, 2), 5);
	}
}
