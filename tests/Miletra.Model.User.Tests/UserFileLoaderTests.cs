using System.Text.Json;
using Miletra.Model.User;

public class UserFileLoaderTests
{
    [Fact]
    public void Loads_the_bundled_user_data_as_json()
        => Assert.Equal(JsonValueKind.Object, JsonDocument.Parse(UserFileLoader.LoadFile()).RootElement.ValueKind);
}
