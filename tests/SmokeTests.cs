using Xunit;
public class SmokeTests { [Fact] public void Builds() { Assert.True(System.IO.File.Exists(System.IO.Path.Combine(System.AppContext.BaseDirectory, "example.dll"))); } }
