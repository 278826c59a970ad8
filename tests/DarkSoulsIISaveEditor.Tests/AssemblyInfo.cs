// The tests share the message box hook, the Data files next to the program and the open forms,
// so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
