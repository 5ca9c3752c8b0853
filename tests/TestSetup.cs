using Xunit;

// The engine stand-in is static, as Unity is: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
