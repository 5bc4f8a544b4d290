using UnityEngine;
using Xunit;

public class BulletTests
{
    [Fact]
    public void BulletDestroysItself1Point5SecondsAfterItsFirstFrame()
    {
        Game.Start("Scene1");
        GameObject bullet = Game.Make("Bullet");
        bullet.AddComponent<BulletDestroyer>();
        // A 1.46 s run and then a 0.1 s run fall either side of the 1.5 s lifetime.
        Game.Run(1.46f);
        Assert.NotNull(GameObject.Find("Bullet"));
        Game.Run(0.1f);
        Assert.Null(GameObject.Find("Bullet"));
    }
}
