using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Rules that need no scene.
public class Rules
{
	[Fact]
	public void HexGridShiftsEvenRowsByHalfAColumn()
	{
		GrigliaEsagonale grid = new GrigliaEsagonale(3, 4, 2f);
		Assert.Equal(Mathf.Sqrt(3f) / 2f, grid.get(0, 0).x, 4);
		Assert.Equal(0f, grid.get(1, 0).x, 4);
		Assert.Equal(1.5f, grid.get(1, 0).y, 4);
		Assert.Equal(grid.get(1, 0), grid.get(0, 4));
		Assert.Equal(grid.get(0, 0), grid.get(3, 0));
	}

	[Fact]
	public void HeadingDifferenceIsSignedAndTurnsByWholeSteps()
	{
		Assert.Equal(90, Ship.angleFromVectorToAnother(Vector3.forward, Vector3.right));
		Assert.Equal(-90, Ship.angleFromVectorToAnother(Vector3.forward, new Vector3(-1, 0, 0)));
		Vector3 turned = Ship.RotateCartesianVector(Vector3.forward, 45);
		Assert.Equal(Mathf.Sqrt(0.5f), turned.x, 4);
		Assert.Equal(Mathf.Sqrt(0.5f), turned.z, 4);
	}
}
