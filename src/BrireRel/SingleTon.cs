/*
 * Lazily creates one T with new T() and runs OnInitService once. ResetService and OnInitService
 * are empty hooks for subclasses.
 */
namespace BrireRel
{
    /// <summary>
    /// 普通单例服务：第一次使用时创建，然后执行一次 OnInitService
    /// </summary>
    public abstract class SingleTon<T> : IService where T : SingleTon<T>, new()
    {
        private static T _shareSingleTon;

        //确保初始化只执行一次
        private bool mIsInitService;

        public static T ShareSingleTon
        {
            get
            {
                if (_shareSingleTon == null)
                {
                    // The field is assigned before InitService, so OnInitService can read
                    // ShareSingleTon and get this same instance.
                    _shareSingleTon = new T();
                    _shareSingleTon.InitService();
                }
                return _shareSingleTon;
            }
        }

        public void InitService()
        {
            if (mIsInitService)
            {
                return;
            }
            mIsInitService = true;
            OnInitService();
        }

        public virtual void ResetService()
        {
        }

        public virtual void OnInitService()
        {
        }
    }
}
