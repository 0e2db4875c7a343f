/*
 * Sends one activity entry per call to the backend, pairing the caller and message with the shared
 * RequestInfo.
 */
using System.Threading.Tasks;
using SyriRex.Interfaces;
using SyriRex.Shared;
using SyriRex.Shared.Request;

namespace SyriRex.Services
{
  /// <summary>
  /// Logs user activity to the backend.
  /// </summary>
  public class Logger : ILogger
  {
    private readonly IBackendService _backendService;
    private readonly RequestInfo _requestInfo;

    public Logger(IBackendService backendService, RequestInfo requestInfo)
    {
      _backendService = backendService;
      _requestInfo = requestInfo;
    }

    public async Task LogUserActivity(string caller, string message)
    {
      var request = new LogRequest
      {
        RequestInfo = _requestInfo,
        Caller = caller,
        Message = message
      };

      // The single-type overload reads the answer back as a LogRequest, which is discarded; with
      // BackendService that overload makes a single attempt.
      await _backendService.PostAsync(BackendPaths.LogUserActivity, request);
    }
  }
}
