/*
 * Runs work on a thread-pool thread with the delegate BeginInvoke pattern and reports back through
 * callbacks. DoIterationASync calls an action handler to fill a FeedWrapper, then passes each
 * entry of its feed to a notify callback. DoOperationASync calls a handler with one stored
 * parameter object. In both classes EndAction collects the outcome, logs any exception and then
 * calls the finish callback, so Finish runs once per StartAction whether or not the work
 * succeeded. All callbacks run on the worker thread, not on the thread that called StartAction.
 */
using System;
using Google.GData.Client;

namespace Utilities
{
    public delegate void NotifyDelegate<T>(T t);
    public delegate void OperationDelegate();

    // fetch data from Google with iterating and exposing it as a collection of objects
    public class DoIterationASync<T> where T : Entry, new()
    {
        NotifyDelegate<T> m_Notify;
        OperationDelegate m_Finish;
        EventHandler<DataType.FeedWrapper<T>> m_ActionDelegate;

        /// <summary>
        /// The runtime calls this when DoAction completes. AsyncState carries the delegate given to
        /// BeginInvoke, and EndInvoke on it rethrows any exception raised in DoAction.
        /// </summary>
        private void EndAction(IAsyncResult Ar)
        {
            try
            {
                OperationDelegate actionDelegate = (OperationDelegate)Ar.AsyncState;
                actionDelegate.EndInvoke(Ar);
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("DoIterationASync error: " + e.Message, e);
            }
            finally
            {
                m_Finish();
            }
        }

        // perform Google operations
        private void DoAction()
        {
            // The handler is expected to set param.m_Feed. If it stays null, the loop throws and
            // EndAction logs the error; a throw partway through leaves the entries already
            // notified in place.
            DataType.FeedWrapper<T> param = new DataType.FeedWrapper<T>();
            m_ActionDelegate(this, param);

            foreach (T entry in param.m_Feed.Entries)
                m_Notify(entry);
        }

        // start operation
        public void StartAction()
        {
            OperationDelegate actionDelegate = new OperationDelegate(DoAction);
            // The delegate itself is passed as state so EndAction can call EndInvoke on it.
            actionDelegate.BeginInvoke(new AsyncCallback(EndAction), actionDelegate);
        }

        // constructor
        public DoIterationASync(EventHandler<DataType.FeedWrapper<T>> ActionDelegate, NotifyDelegate<T> Notify, OperationDelegate Finish)
        {
            m_ActionDelegate = ActionDelegate;
            m_Notify = Notify;
            m_Finish = Finish;
        }
    }

    // execute long running operation with parameters in another thread
    public class DoOperationASync<T> where T : EventArgs, new()
    {
        /// <summary>
        /// The same object is passed to the handler on every StartAction call.
        /// </summary>
        private T m_Param;
        private EventHandler<T> m_ActionDelegate;
        private OperationDelegate m_Finish;

        private void EndAction(IAsyncResult Ar)
        {
            try
            {
                OperationDelegate actionDelegate = (OperationDelegate)Ar.AsyncState;
                actionDelegate.EndInvoke(Ar);
            }
            catch (Exception e)
            {
                TraceWrapper.LogException("DoOperationASync error: " + e.Message, e);
            }
            finally
            {
                m_Finish();
            }
        }

        private void DoAction()
        {
            m_ActionDelegate(this, m_Param);
        }

        public void StartAction()
        {
            OperationDelegate actionDelegate = new OperationDelegate(DoAction);
            actionDelegate.BeginInvoke(new AsyncCallback(EndAction), actionDelegate);
        }

        public DoOperationASync(EventHandler<T> ActionDelegate, T param, OperationDelegate finish)
        {
            m_ActionDelegate = ActionDelegate;
            m_Param = param;
            m_Finish = finish;
        }
    }
}
