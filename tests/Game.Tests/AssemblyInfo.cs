using Xunit;

// The engine stand-in is one world (one scene, one player loop), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
