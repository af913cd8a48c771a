using Xunit;

// Forms and message windows live on the thread that made them: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
