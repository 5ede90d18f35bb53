/*
 * Defines the library's exception hierarchy: EvnerelException derives from System.Exception and
 * every other type here derives from it, so one catch clause covers them all. Exception, Error and
 * Warning carry a rescode and build their message from the code's name followed by optional text,
 * while the array-length and callback-connect exceptions compose fixed messages in overridden
 * Message and ToString members.
 */
using System;

namespace evnerel
{
    /// <summary>
    /// Written as System.Exception because the class named Exception further down hides it inside
    /// this namespace.
    /// </summary>
    public class EvnerelException : System.Exception 
    {
      public EvnerelException(string msg) : base(msg) {}
      public EvnerelException() {}
    }
    public class SCoptException : EvnerelException 
    {
      public SCoptException(string msg) : base (msg) {}
    }
    
    public class Exception : EvnerelException
    {
        protected rescode   code;
        protected string    msg;

        /// <summary>
        /// With a code named N and msg "bad index" the result is "N: bad index"; a null msg yields
        /// just "N", with no colon.
        /// </summary>
        private static string makemessage(rescode res, string msg)
        {
            if (msg != null)
                return res.ToString() + ": " + msg;
            else
                return res.ToString();
        }

        public Exception(rescode code, string msg) : base (makemessage(code,msg))
        { 
            this.code = code;
            this.msg  = msg;
        }

        public rescode Code { get { return code; } }
        public string  Name { get { return code.ToString(); } }
    }
    
    public class Error : Exception
    {
        public Error(rescode _code)             : base (_code,null) {}
        public Error(rescode _code,string msg)  : base (_code,msg) {}
    }
    public class Warning : Exception
    {
        public Warning(rescode _code)           : base(_code,null) {}
        public Warning(rescode _code,string msg): base(_code,msg) {}
    }
    
    public class NullArrayException : EvnerelException
    {
      public NullArrayException(string msg) : base(msg) {}
    }
    
    public class ArrayLengthException : EvnerelException
    {
        private string _funcname;
        private string _parmname;
        
        /// <summary>
        /// Calls the parameterless base constructor, so the text seen by callers comes only from
        /// the Message and ToString overrides below.
        /// </summary>
        public ArrayLengthException(string funcname,string parmname)
        {
            _funcname = funcname;
            _parmname = parmname;
        }
        public override string ToString()
        { 
          // StackTrace is null until the exception has been thrown, so for an instance that was
          // never thrown the text ends right after the newline.
          return "The array '" + _parmname + 
            "' is too short in call to function '" + _funcname + "'\n" + base.StackTrace;
        }
        public override string Message { get {
          return "The array '" + _parmname + 
            "' is too short in call to function '" + _funcname + "'\n" + base.StackTrace; }}
    }

    public class CallbackConnectException : EvnerelException 
    {
      public CallbackConnectException() {}
      public override string ToString()
        {
            return "Callback object already connected to a different object.";
        }
      public override string Message { get {
        return "Callback object already connected to a different object."; }}
    }
}
