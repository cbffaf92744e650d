namespace datamap
{
	// a job found by a search query
	public class QueryResult
	{
		public int JobID;
	}

	// a count of jobs by their Viewed state
	public class doubleResult
	{
		public int view;
		public int total;
	}
}
