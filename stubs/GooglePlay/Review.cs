// Stand-in for Google Play In-App Review and Play Core's common types (Google.Play.Review, Google.Play.Common): there is
// no Play Store on this device, so a review flow is never granted: its operations end, at the end of a later frame,
// with ReviewErrorCode.PlayStoreNotFound, as the plug-in reports on a device without the Play Store.

namespace Google.Play.Common
{
    using UnityEngine;

    public class VoidResult { }

    // An operation a coroutine can yield on; done when the store has answered.
    public class PlayAsyncOperation<TResult, TError> : CustomYieldInstruction
    {
        public bool IsDone { get; private set; }
        public TError Error { get; private set; }
        public override bool keepWaiting => !IsDone;

        // Only a granted flow has a result, and none is granted here.
        public TResult GetResult() => default;

        internal void Fail(TError error)
        {
            Error = error;
            IsDone = true;
        }
    }
}

namespace Google.Play.Review
{
    using Google.Play.Common;
    using UnityEngine;

    public enum ReviewErrorCode { NoError = 0, PlayStoreNotFound = 3 }

    public class PlayReviewInfo { }

    public class ReviewManager
    {
        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow() => NoStore<PlayReviewInfo>();

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo) => NoStore<VoidResult>();

        static PlayAsyncOperation<T, ReviewErrorCode> NoStore<T>()
        {
            var operation = new PlayAsyncOperation<T, ReviewErrorCode>();
            DeviceAnswer.Later(() => operation.Fail(ReviewErrorCode.PlayStoreNotFound));
            return operation;
        }
    }
}
