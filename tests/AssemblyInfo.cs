using Xunit;

// 静的な Game, Global, GameState を共有するため、テストは一つずつ実行します。
[assembly: CollectionBehavior(DisableTestParallelization = true)]
