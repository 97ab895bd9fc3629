// The engine stand-in is one process-wide engine: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
