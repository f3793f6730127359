/*
 * Event arguments carrying key and state arrays, stored as passed in without copying.
 */
using System;

namespace beltatra.Stg
{
  public class NotifyEventArgs : EventArgs
  {
    public string[] Keys { get; private set; }
    public char[] States { get; private set; }

    public NotifyEventArgs(string[] keys, char[] states)
    {
  Keys = keys;
  States = states;
    }
  }
}
