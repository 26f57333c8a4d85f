// A test that plays a run as RunTests does: from the start to a running road, then typed commands
// and steering to a lane.
using System.Linq;
using UnityEngine;

public abstract class RunTest : GameTest
{
    protected static readonly float[] lanes = { -2.2f, -1.1f, 0f, 1.1f, 2.2f };
    protected const string ContinuePanel = "CanvasPlay/UIScenePlayView/PanelPlayContinue/";
    protected float fingerX;

    protected RunTest()
    {
        commands = new Commands(said);
    }

    protected static ScenePlayController Scene
    {
        get { return ScenePlayController.instance; }
    }

    protected static AbsVehicleController Car
    {
        get { return Scene.shipController; }
    }

    // From the start to a running road, by the loader the lobby's Play calls.
    protected void StartRun()
    {
        Player.Start();
        DataController.instance.GoToNextScene();
        Play("wait 5");
        Random.InitState(7);
    }

    // From a fresh install through the first talk and Play to the tutorial run.
    protected void StartTutorialRun()
    {
        Boot(false);
        Do("wait 1");
        Do("tap " + Panels + "TutFirstTime(Clone)/btnNextTalk");
        Do("wait 1");
        Do("tap " + Lobby + "btnPlay");
        for (int i = 0; i < 20 && ScenePlayController.instance == null; i++)
            Do("wait 1");
        Do("wait 2");
    }

    protected void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            commands.Run(line);
            if (line.StartsWith("touch ") || line.StartsWith("drag "))
                fingerX = float.Parse(line.Split(' ')[1]);
        }
    }

    // A tenth of a second of play after a drag to the lane the player chooses (none: stay).
    protected void SteerAndWait(System.Func<float?> choose)
    {
        float? lane = choose();
        if (lane.HasValue && Mathf.Abs(lane.Value - Car.transform.position.x) > 0.05f)
        {
            float worldPerPixel = Scene.cameraFollow.orthographicSize * 2f * Scene.cameraFollow.aspect / Screen.width * DataController.instance.UserProfile.dataPlayer.sensitivity;
            Play("drag " + (int)(fingerX + (lane.Value - Car.transform.position.x) / worldPerPixel) + " 600");
        }
        Play("wait 0.1");
    }

    // An item dropped on the car, as ItemController drops one; the car's trigger collects it.
    protected static void DropOnCar(IdItemInGame id)
    {
        AbsItemInGame item = Scene.poolManager.SpawnItem((int)id);
        Scene.listItem.Add(item);
        item.Init(Scene, Car.transform.position);
        item.gameObject.SetActive(true);
        Engine.Step();
        Xunit.Assert.False(item.gameObject.activeSelf);
    }

    // Where an enemy bullet crosses the car's row.
    protected static float HitX(UbhBulletEnemy bullet, float y)
    {
        return bullet.transform.position.x - Mathf.Tan(bullet.transform.eulerAngles.z * Mathf.Deg2Rad) * (y - bullet.transform.position.y);
    }

    // Out of a lane with an enemy or an enemy bullet ahead.
    protected float? Dodge()
    {
        float carX = Car.transform.position.x, carY = Car.transform.position.y;
        System.Func<float, int> danger = x =>
            Scene.listEnemyController.Count(e => Mathf.Abs(e.transform.position.x - x) < 1f && e.transform.position.y > carY - 1f && e.transform.position.y < carY + 7f)
            + Object.FindObjectsOfType<UbhBulletEnemy>().Count(b => b.transform.position.y > carY - 1f && Mathf.Abs(HitX(b, carY) - x) < 0.9f);
        if (danger(carX) == 0)
        {
            // A shooter is shot down before it comes level with the car; then the boss.
            AbsEnemyController shooter = Scene.listEnemyController.Where(e => e is ShootEnemy && e.transform.position.y > carY + 2f)
                .OrderBy(e => e.transform.position.y).FirstOrDefault() ?? Scene.bossController;
            return shooter != null && danger(shooter.transform.position.x) == 0 ? shooter.transform.position.x : (float?)null;
        }
        return lanes.OrderBy(x => danger(x) * 100 + Mathf.Abs(x - carX)).First();
    }
}
