// WinForms under Mono is not safe with forms on several threads at once: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
