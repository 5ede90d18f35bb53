using System;

namespace evnerel.fusion
{
    /// <summary>
    /// The model's progress callback: it asks the solver to stop once BreakFlag(true) was called.
    /// </summary>
    public class BreakCallback : Progress
    {
        /// <summary>
        /// volatile because BreakFlag can be set from another thread while the solver polls
        /// progressCB.
        /// </summary>
        private volatile bool breakflag = false;

        public void BreakFlag(bool flag)
        {
            breakflag = flag;
        }

        public override int progressCB(callbackcode caller)
        {
            // A nonzero return asks the solver to stop; the flag stays set until BreakFlag(false).
            return breakflag ? 1 : 0;
        }
    }

    /// <summary>
    /// The model's log stream: hands every message to BaseModel.WriteStream.
    /// </summary>
    public class LogWr : Stream
    {
        private BaseModel model;

        public LogWr(BaseModel model)
        {
            this.model = model;
        }

        public override void streamCB(String msg)
        {
            model.WriteStream(msg);
        }
    }
}
