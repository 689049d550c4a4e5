// The scripts keep static state (one scene at a time), so the tests run one after another.
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
