/*
 * Executes the event once after a delay in seconds, on scaled or unscaled time, counting from the
 * first frame the component is enabled. Executing disables the component, and disabling it or
 * calling Cancel resets the countdown.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class DelayEvent : Selrolor.Zombicide.Types.BasicEvent
  {
    [SerializeField]
    private float delay;

    public float Delay
    {
      get
      {
        return this.delay;
      }
      set
      {
        this.delay = value;
      }
    }

    private float invokeTime;
    private float invokeDelay;

    [SerializeField]
    private bool ignoreTimeScale = true;

    public bool IgnoreTimeScale
    {
      get
      {
        return this.ignoreTimeScale;
      }
      set
      {
        this.ignoreTimeScale = value;
      }
    }

    protected override void Execute(bool includeInactive)
    {
      this.enabled = false;

      base.Execute(includeInactive);
    }

    private void OnDisable()
    {
      this.enabled = false;
      this.invokeTime = 0f;
    }

    private void Update()
    {
      var time = this.ignoreTimeScale ? Time.unscaledTime : Time.time;

      // An invokeTime of zero means no deadline is set yet; after that, a changed Delay moves the
      // deadline by the difference. For example, Delay 2 set at time 10 gives a deadline of 12,
      // and raising Delay to 3 moves it to 13.
      if(this.invokeTime == 0f)
      {
        this.invokeDelay = this.delay;
        this.invokeTime = time + this.invokeDelay;
      }
      else if(this.invokeDelay != this.delay)
      {
        this.invokeTime += this.delay - this.invokeDelay;
        this.invokeDelay = this.delay;
      }

      if(time >= this.invokeTime)
      {
        this.Execute(true);
      }
    }

    /// <summary>
    /// Evaluating once in Start lets a zero delay execute before the first Update.
    /// </summary>
    protected virtual void Start()
    {
      if(this.enabled)
      {
        this.Update();
      }
    }

    public void Cancel()
    {
      this.enabled = false;
      this.invokeTime = 0f;
    }
  }
}
