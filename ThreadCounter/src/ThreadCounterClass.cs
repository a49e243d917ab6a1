/*
 * Tracks how many threads are running against a ceiling that defaults to 10, keeping each number
 * in a small holder object that doubles as its lock. Callers pair Inc with Dec and poll IsMax or
 * IsZero; Dec never drops below zero.
 */
namespace ThreadCounter
{
	public class ThreadCounterClass
	{

		protected ThreadCounterSubClass count;

		protected ThreadCounterSubClass maxThreads;

		public ThreadCounterClass()
		{
			this.maxThreads = new ThreadCounterSubClass();
			this.MaxThreads = 10;

			this.count = new ThreadCounterSubClass();

			this.Reset();
	   		
		}

		public int MaxThreads {
			get {
				lock (this.maxThreads) {
					return this.maxThreads.countSub;
				}
			}
			set {
				lock (this.maxThreads) {
					this.maxThreads.countSub = value;
				}
			}
		}

		public void Inc() {

			lock (this.count) {

					// Increment the count
					this.count.countSub++;
			}

		}

		public void Dec() {

			lock (this.count) {

					// Reduce the count
					if ( this.count.countSub > 0 ) {
						this.count.countSub--;
					}
			}


			
		}

		public bool IsMax() {

			int countVal;

			lock (this.count) {
				countVal = this.count.countSub;
			}

			// The count and the ceiling are read under separate locks. With the default ceiling, a
			// count of 10 or more returns true.
			return  (countVal >= this.MaxThreads);


		}

		public bool IsZero() {

			int countVal;

			lock (this.count) {
				countVal = this.count.countSub;
			}

			return  (countVal == 0);


		}

		protected void Reset() {


			lock (this.count) {

					// Reset the count
					this.count.countSub = 0;
			}


		}

		public class ThreadCounterSubClass
		{
			public int countSub;

			public ThreadCounterSubClass()
			{

			}
		}
	}
}
