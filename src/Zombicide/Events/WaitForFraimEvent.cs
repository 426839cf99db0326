/*
 * Executes the event once a set number of frames after it is first enabled. Executing disables it,
 * and disabling resets the count.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Events
{
  public class WaitForFraimEvent : Selrolor.Zombicide.Types.BasicEvent
  {
    [SerializeField]
    private int frameCount;

    public int FrameCount
    {
      get
      {
        return this.frameCount;
      }
      set
      {
        this.frameCount = value;
      }
    }

    private int invokeFrame;
    private int invokeCount;

    protected override void Execute(bool includeInactive)
    {
      this.enabled = false;

      base.Execute(includeInactive);
    }

    private void OnDisable()
    {
      this.enabled = false;
      this.invokeFrame = 0;
    }

    private void Update()
    {
      var frame = Time.frameCount;

      // Frame zero marks an unset target. FrameCount 2 first seen on frame 100 targets frame 102,
      // and changing it to 5 moves the target to 105.
      if(this.invokeFrame == 0)
      {
        this.invokeCount = this.frameCount;
        this.invokeFrame = frame + this.invokeCount;
      }
      else if(this.invokeCount != this.frameCount)
      {
        this.invokeFrame += this.frameCount - this.invokeCount;
        this.invokeCount = this.frameCount;
      }

      if(frame >= this.invokeFrame)
        {
        this.Execute(true);
      }
    }

    /// <summary>
    /// Evaluating once in Start lets a zero count execute at once.
    /// </summary>
    private void Start()
    {
      if(this.enabled)
      {
        this.Update();
      }
    }
  }
}
