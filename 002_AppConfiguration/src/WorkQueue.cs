using System.Collections.Generic;
using System.Threading;

namespace App.Configuration
{
	/// <summary>
	/// Processes queued component sets one after another on a background thread.
	/// </summary>
	internal sealed class WorkQueue
	{
		private readonly Queue<ItemSet> items = new Queue<ItemSet>();

		private Thread worker;

		internal void Enqueue(ItemSet set)
		{
			lock (items)
			{
				items.Enqueue(set);
				// One worker runs while the queue holds sets; it ends when the queue is empty.
				if (worker == null)
				{
					worker = new Thread(Run);
					worker.IsBackground = true;
					worker.Start();
				}
			}
		}

		private void Run()
		{
			while (true)
			{
				ItemSet set;
				lock (items)
				{
					if (items.Count == 0)
					{
						worker = null;
						return;
					}
					set = items.Dequeue();
				}
				set.BuildResult();
			}
		}

		public struct QueueItem
		{
			public LoadOption Sender;
			public string Label;
			public UpdateInfo Detail;
		}
	}
}
