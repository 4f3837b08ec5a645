// The forms and controls under test share one display: run the tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
