using Xunit;

// The tests share Program's static settings, the forms and the stand-in devices.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
