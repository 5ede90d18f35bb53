using System;

namespace evnerel
{
    /// <summary>
    /// Super class of all callback objects.  It is not useful by itself.
    /// Use Stream, and Progress instead.
    /// </summary>
    public abstract class Callback
    {
        protected Callback() {}
    }
    
    /// <summary>
    /// This is a callback object for receiving response codes from the EVNEREL library.
    /// </summary>
    public abstract class Response
    {
        protected Response() {}
        /// <summary>
        /// The response callback function.
        /// </summary>
        public abstract rescode responseCB(rescode r,string msg);
        public virtual void connect(Task   task)   {}
        public virtual void disconnect() {}
    }
    
    /// <summary>
    /// This is a callback object for receiving printed output from the EVNEREL library.
    /// </summary>
    public abstract class Stream : Callback
    {
        /// <summary>
        /// The stream callback function.  This is called by the library when a new
        /// message is available to print.
        /// </summary>
        public abstract void streamCB(string msg);
        public virtual void connect(Task   task,   streamtype whichstream)  {}
        public virtual void connect(Env    env,    streamtype whichstream)   {}
        public virtual void connect(             streamtype whichstream)   {}
        public virtual void disconnect() {}
        protected Stream() {}
    }
    
    /// <summary>
    /// This is a implementation of the Stream object to capture printed output from the EVNEREL library
    /// and print it to the standard out of the Console class.
    /// </summary>
    public class StreamPrinter : Stream
    {
        private bool do_print;
        /// <summary>
        /// Make a StreamPrinter object.
        /// <param name="do_print">If true, the StreamPrinter will echo printed output to the Console class.  If false, no output will be echoed.</param>
        /// </summary>
        public StreamPrinter(bool do_print)
        {
          this.do_print = do_print;
        }

        /// <summary>
        /// The stream function
        /// </summary>
        public override void streamCB(string msg)
        {
            if ( do_print )
               System.Console.Write("{0}",msg);
        }
    }

    /// <summary>
    /// This is the Progress callback object.
    /// </summary>
    public abstract class Progress : Callback
    {
        /// <summary>
        /// The progress callback
        /// </summary>
        /// <param name="caller">Identifies the given optimization stage.</param>
        public abstract int progressCB(callbackcode caller);
        protected Progress() {}
    }

    /// <summary>
    /// This is the data I/O callback object.
    /// </summary>
    public abstract class DataCallback : Callback
    {
        /// <summary>
        /// The data I/O callback
        /// </summary>
        /// <param name="caller">A code identifying the data being requested.</param>
        public abstract int callback(callbackcode caller, double[] dinf, int[] iinf, long[] liinf);
        protected DataCallback() {}
    }

    /// <summary>
    /// This is the callback object for read notifications on integer feasible solutions.
    /// </summary>
    public abstract class ItgSolutionCallback : Callback
    {
        /// <summary>
        /// The callback function
        /// </summary>
        /// <param name="xx">New integer feasible solution.</param>
        public abstract void callback(double[] xx);
        protected ItgSolutionCallback() {}
    }
}
