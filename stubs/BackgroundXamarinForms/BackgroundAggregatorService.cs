// Stand-in for BackgroundXamarinForms: background tasks of the app, started in process.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BackgroundXamarinForms {
    public interface IBackgroundTask {
        Task StartJob();
    }

    public static class BackgroundAggregatorService {
        static readonly List<Func<IBackgroundTask>> pending = new List<Func<IBackgroundTask>>();

        public static void Add<T>(Func<T> constructor) where T : IBackgroundTask {
            pending.Add(() => constructor());
        }

        /// <summary>
        /// Creates every task added since the last start and starts its job.
        /// </summary>
        public static void StartBackgroundService() {
            var tasks = pending.ToArray();
            pending.Clear();
            foreach(var create in tasks)
                _ = create().StartJob();
        }
    }
}
