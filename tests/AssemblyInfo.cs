using Xunit;

// The engine stand-in, Quantum's runner and the in-process servers are process-wide: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
