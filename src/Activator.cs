/*
 * Carries one user's activation of one object. Begin sets the target and, for the local owner,
 * shows the progress window. Update, called each frame, adds progress, refreshes the window and
 * opens skill checks. End clears the target, hides the window and raises OnEndActivate.
 * IsActivating is true only between Begin and End.
 */
using System;
using UnityEngine;

/// <summary>
/// Одна активация объекта игроком: прогресс каждый кадр, проверки навыка, окно прогресса.
/// </summary>
public class Activator
{
    /// <summary>
    /// Активация закончилась.
    /// </summary>
    public event Action<IActivatable> OnEndActivate;

    private User user;

    private ActivatableObject target;

    /// <summary>
    /// Seconds of activation since the last skill check was shown.
    /// </summary>
    private float skillCheckTime;

    /// <summary>
    /// Окно прогресса, показанное этой активацией, или null.
    /// </summary>
    private ActivableWindow window;

    public Activator(User user)
    {
        this.user = user;
    }

    public bool IsActivating { get { return target != null; } }

    public void Begin(ActivatableObject activatable)
    {
        target = activatable;
        skillCheckTime = 0f;
        target.BeginActivate(user);
        window = null;
        // The window is shown only to the local owner and only when FullProgress is above 0, so
        // the division below never has a zero denominator.
        if (user.photonView.isMine && target.FullProgress > 0)
        {
            window = Window.GetWindow<ActivableWindow>();
            window.Activatable = target;
            window.Loading(target.Progress / target.FullProgress);
            window.Show();
        }
    }

    /// <summary>
    /// Шаг активации; конец, если объект вне досягаемости или его уже нельзя активировать.
    /// </summary>
    public void Update()
    {
        if (target == null || !target.CanActivate(user) || !user.Activator.InReach(target))
        {
            End();
            return;
        }

        // With ProgressRate 1 at 30 frames a second, each frame adds about 0.033.
        target.Progress += target.ProgressRate * Time.deltaTime;

        if (window != null)
            window.Loading(target.Progress / target.FullProgress);

        if (target.SkillCheckPeriod > 0 && user.photonView.isMine)
        {
            skillCheckTime += Time.deltaTime;
            // The timer is reset only when a window is actually shown, so a check that is due
            // waits for the window to be free.
            SkillCheckWindow skillCheck = skillCheckTime >= target.SkillCheckPeriod ? Window.GetWindow<SkillCheckWindow>() : null;
            if (skillCheck != null && !skillCheck.gameObject.activeSelf)
            {
                skillCheckTime = 0f;
                skillCheck.SkillChecker = target;
                skillCheck.Show();
            }
        }
    }

    public void End()
    {
        ActivatableObject ended = target;
        // The target is cleared first, so IsActivating is already false inside EndActivate and the
        // event handlers.
        target = null;
        if (window != null)
            window.Hide();
        if (ended != null)
            ended.EndActivate(user);
        // When End runs with no target, the event still fires, with null.
        if (OnEndActivate != null) OnEndActivate(ended);
    }
}
