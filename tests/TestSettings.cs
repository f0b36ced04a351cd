using Xunit;

// The tests share one server data folder setting, the registry and open forms: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
