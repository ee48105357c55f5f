using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests {

	static void Frames(int count) {
		for (int i = 0; i < count; i++)
			Engine.RunFrame();
	}

	[Fact]
	public void InputControllerZeroesTheDeadZoneAndHoldsAPressForItsWindow() {
		SceneManager.AddScene("input_test", () => {
			InputController input = new GameObject("InputController").AddComponent<InputController>();
			input.minVertInput = input.minHozInput = 0.2f;
			input.aToleranceFrames = 5;
		});
		SceneManager.LoadScene("input_test");
		Input.ReleaseAll();
		Input.SetAxis("Horizontal", 0.2f);
		Input.SetAxis("Vertical2", -0.5f);
		Frames(1);
		Assert.Equal(0, InputController.hAxis);
		Assert.Equal(-0.5f, InputController.vAxis2);
		Assert.False(InputController.xboxADown);

		Input.SetButton("xboxA", true);
		Frames(1);
		Assert.True(InputController.xboxA && InputController.xboxADown);
		Input.SetButton("xboxA", false);
		Frames(5);
		Assert.True(InputController.xboxADown && !InputController.xboxA);
		Frames(2);
		Assert.False(InputController.xboxADown);
	}

	[Fact]
	public void GlobalFlipsBothSidesAndRoundsToDecimals() {
		int[] flips = Enumerable.Range(0, 200).Select(_ => Global.FlipCoin()).ToArray();
		Assert.Equal(new[] { -1, 1 }, flips.Distinct().OrderBy(x => x));
		Assert.Equal(1.235f, Global.RoundToDecimal(1.23456f, 3), 5);
		Assert.Equal(-0.04f, Global.RoundToDecimal(-0.0449f, 2), 5);
	}
}
