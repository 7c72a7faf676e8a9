using System;
using System.Threading.Tasks;

namespace TalriTia.Utils
{
    public static class AsyncHelpers
    {
        /// <summary>
        /// 비동기 작업을 스레드풀에서 실행하고 끝날 때까지 기다린다 (UI 스레드에서 호출해도 교착되지 않음)
        /// </summary>
        public static TResult RunSync<TResult>(Func<Task<TResult>> func)
        {
            return Task.Run(func).GetAwaiter().GetResult();
        }
    }
}
