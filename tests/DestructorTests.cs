using UnityEngine;
using Xunit;

public class DestructorTests : EngineTest
{
	[Fact]
	public void TimedObjectDestructorRemovesTheObjectAfterTimeOut()
	{
		GameObject bullet = new GameObject("Bullet");
		bullet.SetActive(false);
		bullet.AddComponent<TimedObjectDestructor>().timeOut = 2;
		bullet.SetActive(true);

		Play(1.9f);
		Assert.NotNull(GameObject.Find("Bullet"));
		Play(0.1f);
		Assert.Null(GameObject.Find("Bullet"));
	}
}
