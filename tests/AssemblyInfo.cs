using Xunit;

// Test classes that build WinForms controls run one at a time: libgdiplus (its pango text layout)
// crashes the test host when two threads draw at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
