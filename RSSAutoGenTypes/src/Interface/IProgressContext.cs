/*
 * Contract a long-running job uses to report progress and status text, signal completion and poll
 * for cancellation.
 */
using System;

namespace RSSAutoGen.Types.Interface
{
    public interface IProgressContext
    {
        void UpdateProgress(Double progress);

        void UpdateStatus(String status);
        void UpdateSubStatus(String status);

        void Finish();

        Boolean Cancelled { get; }
    }
}
