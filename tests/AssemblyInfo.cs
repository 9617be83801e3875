using Xunit;

// The servers under test listen on the suite's fixed ports, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
