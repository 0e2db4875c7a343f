using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Polly;
using SyriRex.Interfaces;
using SyriRex.Models;

namespace SyriRex.Services
{
  /// <summary>
  /// Posts requests as JSON to the backend base address and reads the JSON answer.
  /// </summary>
  public class BackendService : IBackendService
  {
    private static readonly HttpClient _httpClient = new HttpClient();
    private readonly BackendBaseUri _backendBaseUri;

    public BackendService(BackendBaseUri backendBaseUri)
    {
      _backendBaseUri = backendBaseUri;
    }

    /// <summary>
    /// Tried once; the answer is read as the type that was posted.
    /// </summary>
    public Task<TData> PostAsync<TData>(string path, TData data)
    {
      return PostAsync<TData, TData>(path, data, 0);
    }

    /// <summary>
    /// A call that fails to connect or gets an error status is tried again, numberOfRetries times at
    /// the most; the last failure is thrown.
    /// </summary>
    public async Task<TResult> PostAsync<TResult, TData>(string path, TData data, int numberOfRetries = 5)
    {
      return await Policy
        .Handle<HttpRequestException>()
        .RetryAsync(numberOfRetries)
        .ExecuteAsync(async () =>
        {
          var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
          using (var response = await _httpClient.PostAsync(_backendBaseUri + path, content))
          {
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<TResult>(await response.Content.ReadAsStringAsync());
          }
        });
    }
  }
}
