/*
 * An enumerator that runs a request's coroutine with a chosen session provider set as current and
 * restores the previous provider after each step. Nested IEnumerator values that the request
 * yields are pushed on a stack and stepped in place. The whole nested chain therefore runs under
 * the target provider instead of being handed back to the caller's scheduler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Services.PlayliveSDK
{
    public class MultiSessionRequestSandbox : IEnumerator
    {
        private readonly ISessionProvider targetSessionProvider;
        private readonly Stack<IEnumerator> enumerators = new Stack<IEnumerator>(1);
        public MultiSessionRequestSandbox(IRequest request, ISessionProvider sessionProvider)
        {
            if (request == null) throw new ArgumentNullException("request");
            if (sessionProvider == null) throw new ArgumentNullException("sessionProvider");
            targetSessionProvider = sessionProvider;
            var prevSessionProvider = MultiSessionHelper.CurrentSessionProvider;
            // Send is called while the target provider is current. The finally restores the
            // previous provider even if Send throws.
            try
            {
                MultiSessionHelper.CurrentSessionProvider = targetSessionProvider;
                enumerators.Push(request.Send());
            }
            finally
            {
                MultiSessionHelper.CurrentSessionProvider = prevSessionProvider;
            }
        }

        #region Implementation of IEnumerator
        public object Current
        {
            get
            {
                // Null once the stack is drained.
                if (enumerators.Count == 0) return null;

                var e = enumerators.Peek();
                return e.Current;
            }
        }

        public bool MoveNext()
        {
            var moveNext = enumerators.Count > 0;
            if (moveNext)
            {
                var prevSessionProvider = MultiSessionHelper.CurrentSessionProvider;
                try
                {
                    MultiSessionHelper.CurrentSessionProvider = targetSessionProvider;
                    var e = enumerators.Peek();
                    moveNext = e.MoveNext();
                    if (moveNext)
                    {
                        // A yielded IEnumerator is pushed and stepped at once. Any other yielded
                        // value, including null, is exposed to the caller through Current.
                        e = e.Current as IEnumerator;
                        if (e != null)
                        {
                            enumerators.Push(e);
                            moveNext = MoveNext();
                        }
                    }
                    else
                    {
                        // A finished enumerator is popped and its parent stepped straight away, so
                        // the caller never sees an empty step. For example, with B on top of A,
                        // when B ends it is popped, A advances, and false is returned only once A
                        // also ends.
                        enumerators.Pop();
                        moveNext = enumerators.Count > 0 && MoveNext();
                    }
                }
                finally
                {
                    MultiSessionHelper.CurrentSessionProvider = prevSessionProvider;
                }
            }
            return moveNext;
        }

        public void Reset()
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
