namespace PeltaroWf { }
