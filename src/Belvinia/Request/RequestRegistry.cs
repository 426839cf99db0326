namespace Belvinia.Request
{
	using System.Collections.Generic;
	using System.Linq;

	public static class RequestRegistry
	{
		/// <summary>
		/// Requests stay listed until ClearFinished. Requests exposes this live list, not a copy.
		/// </summary>
		private readonly static IList<IRequest> _performedRequests = new List<IRequest>();

		/// <summary>
		/// Aborts all http requests that are in process.
		/// </summary>
		public static void AbortAll()
		{
			foreach (var request in _performedRequests)
				request.Abort();
		}

		/// <summary>
		/// Clears a list of finished requests.
		/// </summary>
		public static void ClearFinished()
		{
			// Any state other than Initial, Queued or Processing counts as finished. ToArray
			// snapshots the matches so that removing them does not alter the sequence being
			// enumerated.
			foreach (var request in _performedRequests.Where(x => x.State != "Initial" && x.State != "Queued" && x.State != "Processing").ToArray())
				_performedRequests.Remove(request);
		}

		/// <summary>
		/// Registered requests in RequestRegistry caller.
		/// </summary>
		public static void Register(IRequest request)
		{
			_performedRequests.Add(request);
		}

		public static IList<IRequest> Requests { get { return _performedRequests; } }
	}
}
