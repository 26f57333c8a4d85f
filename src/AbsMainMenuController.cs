/// <summary>
/// Base for main-menu screens, adding a virtual UpdateState with an empty body.
/// </summary>
public class AbsMainMenuController : AbsController {

    public virtual void UpdateState() {
    }
}
