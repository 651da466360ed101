using Xunit;

public class PetServiceTests
{
    [Fact]
    public void RatingsReadAsWords()
    {
        var service = new PetService();
        Assert.Equal("Highly Recommended", service.getRatingRecommend(5));
        Assert.Equal("Probably not", service.getRatingRecommend(2));
    }
}
