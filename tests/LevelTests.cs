using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
	public LevelTests() => Engine.Reset();

	[Fact]
	public void CoinGroupPastTheLeftEdgeIsRemoved()
	{
		var gone = new GameObject("group").AddComponent<CoinGrpCtrl>().gameObject;
		var kept = new GameObject("group").AddComponent<CoinGrpCtrl>().gameObject;
		gone.transform.position = new Vector3(-25, 0, 0);
		Engine.Frame();
		Assert.False(gone);
		Assert.True(kept);
	}
}
