/*
 * Declares two queries: the platform version and the time as a DateTime.
 */
using Belvinia.Entities;
using System;
using System.Runtime.CompilerServices;

namespace Belvinia.Services
{
  public interface IUtilsService
  {
    void GetVersion(Action<PlatformVersion> callback, Action<Exception> errorCallback = null);

    void GetTime(Action<DateTime> callback, Action<Exception> errorCallback = null);
  }
}
