using Xunit;

// The repositories share one static CSV configuration, which CsvHelper does not guard against
// concurrent reads, and one test changes the thread's culture: run the tests one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
