using Xunit;

// Windows Forms under Mono and the shared settings store do not take parallel test classes.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
