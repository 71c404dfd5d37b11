using Xunit;

// The translator, the main window's events and the WinForms message loop are global to the
// process, so the test classes run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
