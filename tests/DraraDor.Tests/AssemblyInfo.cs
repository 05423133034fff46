using Xunit;

// MessageBuilder keeps its sequence number in a static field and several tests open loopback
// ports, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
